/*
 * Data-access contract for topic classes: insert, update, delete by ids, fetch by short id and
 * table reads by where and order-by.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// TopicClass 数据访问接口
    /// </summary>
    public interface ITopicClass
    {
        int Insert(TopicClassInfo info);
        int Update(TopicClassInfo info);
        int Delete(string ids);
        TopicClassInfo GetItem(short id);
        DataTable GetDataTable(string strWhere, string strOrderBy);
    }
}
