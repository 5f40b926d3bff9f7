/*
 * Data-access contract for UserData records: insert, update and fetch by user id.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// UserData 数据访问接口
    /// </summary>
    public interface IUserData
    {
        int Insert(UserData info);
        int Update(UserData info);
        UserData GetItem(long userId);
    }
}
