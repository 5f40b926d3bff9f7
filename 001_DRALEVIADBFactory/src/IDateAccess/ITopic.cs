/*
 * Data-access contract for topics: insert with an int out id, update, UpdateState and
 * UpdateCommend setting short values, delete by ids and fetch.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// Topic 数据访问接口
    /// </summary>
    public interface ITopic
    {
        int Insert(TopicInfo info, out int id);
        int Update(TopicInfo info);
        void UpdateState(int id, short state);
        void UpdateCommend(int id, short commend);
        int Delete(string ids);
        TopicInfo GetItem(int id);
    }
}
