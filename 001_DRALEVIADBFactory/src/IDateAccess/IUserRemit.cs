/*
 * Data-access contract for user remittances: insert one, and UpdateMoney with a decimal for a
 * user.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// UserRemit 数据访问接口
    /// </summary>
    public interface IUserRemit
    {
        int Insert(UserRemitInfo info);
        int UpdateMoney(long userId, decimal money);
    }
}
