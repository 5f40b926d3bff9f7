/*
 * Data-access contract for show types: insert, update, fetch by long id, delete by ids, an int
 * IsHaveSonType lookup over ids, and table reads by where and order.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// ShowType 数据访问接口
    /// </summary>
    public interface IShowType
    {
        int Insert(ShowTypeInfo info);
        int Update(ShowTypeInfo info);
        ShowTypeInfo GetItem(long id);
        int Delete(string ids);
        int IsHaveSonType(string ids);
        DataTable GetDataTable(string where, string order);
    }
}
