/*
 * Data-access contract for InviteBusinessType categories: insert, update, fetch by long id, delete
 * by ids, an int IsHaveSonType lookup over ids, and table reads by where and order.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// InviteBusinessType 数据访问接口
    /// </summary>
    public interface IInviteBusinessType
    {
        int Insert(InviteBusinessTypeInfo info);
        int Update(InviteBusinessTypeInfo info);
        InviteBusinessTypeInfo GetItem(long id);
        int Delete(string ids);
        int IsHaveSonType(string ids);
        DataTable GetDataTable(string where, string order);
    }
}
