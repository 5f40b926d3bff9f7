/*
 * Data-access contract for online join records: delete by ids, fetch by id, and UpdateReply for
 * one id.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// OnlineJoin 数据访问接口
    /// </summary>
    public interface IOnlineJoin
    {
        int Delete(string ids);
        OnlineJoinInfo GetItem(long id);
        void UpdateReply(long id);
    }
}
