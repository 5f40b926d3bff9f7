/*
 * Data-access contract for system messages: insert, update, table reads by where and order-by,
 * delete by ids and fetch by int id.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// SysMessage 数据访问接口
    /// </summary>
    public interface ISysMessage
    {
        int Insert(SysMessageInfo sminfo);
        int Update(SysMessageInfo sminfo);
        DataTable GetDataTable(string strWhere, string strOrderBy);
        int Delete(string smids);
        SysMessageInfo GetItem(int smid);
    }
}
