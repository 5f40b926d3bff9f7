/*
 * Data-access contract for InviteBusinessmanInfo records: insert with an out id, update, fetch,
 * delete by ids, and UpdateEntityState applying one bool across a set of ids.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// InviteBusinessmanInfo 数据访问接口
    /// </summary>
    public interface IInviteBusinessmanInfo
    {
        int Insert(InviteBusinessmanInfo info, out long id);
        int Update(InviteBusinessmanInfo info);
        InviteBusinessmanInfo GetItem(long id);
        int Delete(string ids);
        int UpdateEntityState(bool state, string ids);
    }
}
