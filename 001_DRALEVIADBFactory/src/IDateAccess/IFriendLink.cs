/*
 * Data-access contract for friend links, all working on UserFirendLinkinfo: insert, update, fetch
 * by int id and delete by ids.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// FriendLink 数据访问接口
    /// </summary>
    public interface IFriendLink
    {
        int Delete(string ids);
        UserFirendLinkinfo GetItem(int linkId);
        int Insert(UserFirendLinkinfo info);
        int Update(UserFirendLinkinfo info);
    }
}
