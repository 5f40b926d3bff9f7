/*
 * Fetches the permission codes of an administrator's role through the stored procedure
 * XYP_GetAdminPopedom.
 */
using System.Data;
using System.Data.SqlClient;
using DRALEVIA.Core.Data;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 管理员角色数据访问类（b_Role）
    /// </summary>
    public class Role : IRole
    {
        /// <summary>
        /// 管理员所属角色的权限代码（逗号分隔），没有时为 ""
        /// </summary>
        public string GetPopedom(int adminId)
        {
            DataTable dt = SqlHelper.ExecuteTable(CommandType.StoredProcedure, "XYP_GetAdminPopedom", new SqlParameter("@UM_ID", adminId));
            // Only the first row's R_Popedom is used; with no rows the result is "", not null.
            return dt.Rows.Count > 0 ? MemberRows.Str(dt.Rows[0], "R_Popedom") : "";
        }
    }
}
