/*
 * Data-access contract for administrators, reduced to a login check that returns an int.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// Admin 数据访问接口
    /// </summary>
    public interface IAdmin
    {
        int Login(string name, string password);
    }
}
