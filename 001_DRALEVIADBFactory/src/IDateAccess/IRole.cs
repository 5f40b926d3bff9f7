/*
 * Data-access contract for roles: GetPopedom returns a string for an admin id.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// Role 数据访问接口
    /// </summary>
    public interface IRole
    {
        string GetPopedom(int adminId);
    }
}
