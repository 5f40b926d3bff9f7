/*
 * Data-access contract for supply records: insert with an out id, update, fetch, bulk Deletes, and
 * GetAboutSellInfo taking an id and a count.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// Supply 数据访问接口
    /// </summary>
    public interface ISupply
    {
        int Insert(SupplyInfo info, out long id);
        int Update(SupplyInfo info);
        SupplyInfo GetItem(long id);
        int Deletes(string ids);
        DataTable GetAboutSellInfo(long id, int num);
    }
}
