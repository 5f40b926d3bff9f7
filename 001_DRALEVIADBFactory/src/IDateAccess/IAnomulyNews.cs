/*
 * Data-access contract for AnomulyNews records: insert, update, delete by an ids string, fetch by
 * long id, table reads by where and order, and a setter for IsCommend.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// AnomulyNews 数据访问接口
    /// </summary>
    public interface IAnomulyNews
    {
        int Insert(AnomulyNewsInfo ai);
        int Update(AnomulyNewsInfo ai);
        int Delete(string aiids);
        AnomulyNewsInfo GetItem(long aiid);
        DataTable GetDataTable(string strWhere, string Order);
        int SetIsCommend(long aiid, bool IsCommend);
    }
}
