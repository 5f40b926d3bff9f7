/*
 * Data-access contract for messages: fetch, insert, bulk Deletes, and two updates, Update and
 * UpdateMess, that take only an id.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// Message 数据访问接口
    /// </summary>
    public interface IMessage
    {
        MessageInfo GetItem(long id);
        int Insert(MessageInfo info);
        int Deletes(string ids);
        int Update(long id);
        int UpdateMess(long id);
    }
}
