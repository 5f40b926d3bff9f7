/*
 * Data-access contract for machining types: insert, update, fetch by long id, delete by ids, an
 * int IsHaveSonType lookup over ids, and table reads by where and order.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// MachiningType 数据访问接口
    /// </summary>
    public interface IMachiningType
    {
        int Insert(MachiningTypeInfo info);
        int Update(MachiningTypeInfo info);
        MachiningTypeInfo GetItem(long id);
        int Delete(string ids);
        int IsHaveSonType(string ids);
        DataTable GetDataTable(string where, string order);
    }
}
