/*
 * Data-access contract for UserFictitiouCount records: fetch by user id, and AddMoney and
 * DeductMoney taking a decimal amount per user.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// UserFictitiouCount 数据访问接口
    /// </summary>
    public interface IUserFictitiouCount
    {
        UserFictitiouCountInfo GetItem(long userId);
        int AddMoney(long userId, decimal money);
        int DeductMoney(long userId, decimal money);
    }
}
