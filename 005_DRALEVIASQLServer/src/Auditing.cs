/*
 * Reads and writes audit records keyed by DescTabName and DescTabID. GetItem queries pl_Auditing
 * directly. Both updates call stored procedures: Update addresses the record by A_ID, and
 * UpdatesAuditing addresses it by the target row. Each passes the possibly null result as a Bit
 * parameter.
 */
using System.Data;
using System.Data.SqlClient;
using DRALEVIA.Core.Data;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 审核数据访问类（pl_Auditing）
    /// </summary>
    public class Auditing : IAuditing
    {
        /// <summary>
        /// 取某行的审核记录，没有时为 null
        /// </summary>
        public AuditingInfo GetItem(string descTabId, string descTabName)
        {
            long id;
            // A null, blank or non-numeric id returns null without running a query.
            if (!long.TryParse((descTabId ?? "").Trim(), out id))
                return null;
            DataTable dt = SqlHelper.ExecuteTable(CommandType.Text,
                "select * from pl_Auditing where DescTabName=@DescTabName and DescTabID=@DescTabID",
                new SqlParameter("@DescTabName", descTabName ?? ""), new SqlParameter("@DescTabID", id));
            if (dt.Rows.Count == 0)
                return null;
            // If several rows match, only the first is read.
            DataRow row = dt.Rows[0];
            AuditingInfo info = new AuditingInfo();
            info.A_ID = MemberRows.Long(row, "A_ID");
            info.DescTabName = MemberRows.Str(row, "DescTabName");
            info.DescTabID = id;
            // A_IsAudited stays nullable, so a result that has not been set remains null.
            info.A_IsAudited = MemberRows.NullableBool(row, "A_IsAudited");
            info.A_Reason = MemberRows.Str(row, "A_Reason");
            info.A_Advice = MemberRows.Str(row, "A_Advice");
            return info;
        }

        /// <summary>
        /// 按 A_ID 更新审核结果与意见
        /// </summary>
        public int Update(AuditingInfo info)
        {
            // The type is set to Bit explicitly rather than inferred, since the value may be null.
            SqlParameter audited = new SqlParameter("@A_IsAudited", SqlDbType.Bit);
            audited.Value = info.A_IsAudited;
            SqlParameter[] parms = {
                new SqlParameter("@A_ID", info.A_ID),
                audited,
                new SqlParameter("@A_Reason", info.A_Reason ?? ""),
                new SqlParameter("@A_Advice", info.A_Advice ?? "")
            };
            return SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_UpdateAuditing", parms);
        }

        /// <summary>
        /// 设置审核结果（null 为等待审核），没有审核记录时新建
        /// </summary>
        public int UpdatesAuditing(long descTabId, string descTabName, bool? isAudited)
        {
            SqlParameter audited = new SqlParameter("@A_IsAudited", SqlDbType.Bit);
            // A null isAudited is assigned as it is, through the same Bit-typed parameter as in
            // Update.
            audited.Value = isAudited;
            SqlParameter[] parms = {
                new SqlParameter("@DescTabID", descTabId),
                new SqlParameter("@DescTabName", descTabName ?? ""),
                audited
            };
            return SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_UpdatesAuditing", parms);
        }
    }
}
