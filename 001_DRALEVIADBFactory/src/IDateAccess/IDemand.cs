/*
 * Data-access contract for demand records: insert with an out id, update, fetch by long id and
 * bulk Deletes by ids.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// Demand 数据访问接口
    /// </summary>
    public interface IDemand
    {
        int Insert(DemandInfo info, out long id);
        int Update(DemandInfo info);
        DemandInfo GetItem(long id);
        int Deletes(string ids);
    }
}
