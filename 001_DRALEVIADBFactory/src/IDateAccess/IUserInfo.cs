/*
 * Data-access contract for UserInfo records: insert, update, fetch by user id and a table read per
 * user id.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// UserInfo 数据访问接口
    /// </summary>
    public interface IUserInfo
    {
        int Insert(UserInfo info);
        int Update(UserInfo info);
        UserInfo GetItem(long userId);
        DataTable GetDataTable(long userId);
    }
}
