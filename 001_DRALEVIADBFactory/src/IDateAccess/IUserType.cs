/*
 * Data-access contract for user types, exposing only a fetch by long id.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// UserType 数据访问接口
    /// </summary>
    public interface IUserType
    {
        UserTypeInfo GetItem(long id);
    }
}
