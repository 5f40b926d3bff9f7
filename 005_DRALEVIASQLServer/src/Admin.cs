/*
 * Checks administrator credentials through the XYP_AdminLogin stored procedure.
 */
using System.Data;
using System.Data.SqlClient;
using DRALEVIA.Core.Data;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 后台管理员数据访问类（b_Admin）
    /// </summary>
    public class Admin : IAdmin
    {
        /// <summary>
        /// 用户名与密码（MD5 值）相符的管理员编号，没有时为 0
        /// </summary>
        public int Login(string name, string password)
        {
            SqlParameter[] parms = { new SqlParameter("@UM_Name", name), new SqlParameter("@UM_PassWord", password) };
            DataTable dt = SqlHelper.ExecuteTable(CommandType.StoredProcedure, "XYP_AdminLogin", parms);
            // The password is sent exactly as passed in. The result is UM_ID from the first
            // returned row, and no row gives 0, so 0 means the login failed.
            return dt.Rows.Count > 0 ? MemberRows.Int(dt.Rows[0], "UM_ID") : 0;
        }
    }
}
