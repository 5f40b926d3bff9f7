/*
 * Data-access contract for auditing records keyed by a target id and table name; UpdatesAuditing
 * takes a nullable isAudited flag.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// Auditing 数据访问接口
    /// </summary>
    public interface IAuditing
    {
        AuditingInfo GetItem(string descTabId, string descTabName);
        int Update(AuditingInfo info);
        int UpdatesAuditing(long descTabId, string descTabName, bool? isAudited);
    }
}
