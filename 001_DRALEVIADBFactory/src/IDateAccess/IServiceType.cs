/*
 * Data-access contract for service types: insert, update, fetch by long id, delete by ids, an int
 * IsHaveSonType lookup over ids, and table reads by where and order.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// ServiceType 数据访问接口
    /// </summary>
    public interface IServiceType
    {
        int Insert(ServiceTypeInfo info);
        int Update(ServiceTypeInfo info);
        ServiceTypeInfo GetItem(long id);
        int Delete(string ids);
        int IsHaveSonType(string ids);
        DataTable GetDataTable(string where, string order);
    }
}
