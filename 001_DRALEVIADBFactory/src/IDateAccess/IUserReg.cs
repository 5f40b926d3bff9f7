/*
 * Data-access contract for user registrations. Users are inserted with an out user id and fetched
 * by id or login name; IsEmailUsed takes an email; the remaining calls update one user's password,
 * TmepName, activation code, perfect percent, or faith with common and malice error counts.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// UserReg 数据访问接口
    /// </summary>
    public interface IUserReg
    {
        int Insert(UserRegInfo info, out long userId);
        UserRegInfo GetItem(long userId);
        UserRegInfo GetItem(string loginName);
        bool IsEmailUsed(string email);
        int UpdatePassWord(long userId, string password);
        int UpdateTmepName(long userId, string tempName);
        int AddActivation(string code, long userId);
        int UpdatePerfectPercent(long userId, int percent);
        int AddFaith(long userId, int faith, int commonErr, int maliceErr);
    }
}
