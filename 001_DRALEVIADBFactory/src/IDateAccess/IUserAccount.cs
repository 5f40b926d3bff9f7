/*
 * Data-access contract for user accounts, exposing one table read per user id.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// UserAccount 数据访问接口
    /// </summary>
    public interface IUserAccount
    {
        DataTable GetDataTable(long userId);
    }
}
