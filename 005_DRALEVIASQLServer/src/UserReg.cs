/*
 * Accesses member accounts. Writes go to u_User, and reads come from the view XYV_UserReg, whose
 * A_IsAudited column is turned into an AuditingState. Both GetItem overloads share ToInfo, which
 * passes a missing row through as null. Single-column changes (password, template name, activation
 * code, completion percent) all go through the private Update. Update builds the SET clause from a
 * literal column name chosen by each caller and binds the value as a parameter.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DRALEVIA.Core.Data;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 会员帐号数据访问类（u_User，读自视图 XYV_UserReg 以带出审核状态）
    /// </summary>
    public class UserReg : IUserReg
    {
        /// <summary>
        /// 新建帐号（等级取编号最小的等级），userId 返回新编号
        /// </summary>
        public int Insert(UserRegInfo info, out long userId)
        {
            // Output direction: the procedure supplies the new U_ID, which is read only after
            // ExecuteNonQuery returns.
            SqlParameter id = new SqlParameter("@U_ID", SqlDbType.BigInt);
            id.Direction = ParameterDirection.Output;
            SqlParameter[] parms = {
                new SqlParameter("@U_Name", info.LoginName),
                new SqlParameter("@U_PassWord", info.Password),
                new SqlParameter("@U_Question", info.Question ?? ""),
                new SqlParameter("@U_Answer", info.Answer ?? ""),
                new SqlParameter("@U_Email", info.Email ?? ""),
                new SqlParameter("@U_RegDate", info.RegDate),
                new SqlParameter("@U_Type", info.Type),
                id
            };
            int result = SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_InsertUserReg", parms);
            // If the procedure leaves @U_ID as DBNull, userId becomes 0, so 0 means no id was
            // returned.
            userId = id.Value == DBNull.Value ? 0 : Convert.ToInt64(id.Value);
            return result;
        }

        public UserRegInfo GetItem(long userId)
        {
            // When no row matches, ToInfo receives null and returns null in turn.
            return ToInfo(MemberRows.First("XYV_UserReg", "where U_ID=" + userId));
        }

        /// <summary>
        /// 按登录名取帐号，没有时为 null
        /// </summary>
        public UserRegInfo GetItem(string loginName)
        {
            // The login name is bound as a parameter, and a null name is searched as an empty
            // string. Only the first matching row is mapped.
            DataTable dt = SqlHelper.ExecuteTable(CommandType.Text, "select * from XYV_UserReg where U_Name=@U_Name",
                new SqlParameter("@U_Name", loginName ?? ""));
            return ToInfo(dt.Rows.Count > 0 ? dt.Rows[0] : null);
        }

        public bool IsEmailUsed(string email)
        {
            // Looks in u_User itself rather than the view. A null email is looked up as an empty
            // string, and any match at all returns true.
            DataTable dt = SqlHelper.ExecuteTable(CommandType.Text, "select U_ID from u_User where U_Email=@U_Email",
                new SqlParameter("@U_Email", email ?? ""));
            return dt.Rows.Count > 0;
        }

        public int UpdatePassWord(long userId, string password)
        {
            return Update(userId, "U_PassWord", password);
        }

        public int UpdateTmepName(long userId, string tempName)
        {
            return Update(userId, "U_TempName", tempName);
        }

        public int AddActivation(string code, long userId)
        {
            // Takes the code first and the user id second, the reverse of the other single-column
            // updates; the code is stored in U_Activation.
            return Update(userId, "U_Activation", code);
        }

        public int UpdatePerfectPercent(long userId, int percent)
        {
            return Update(userId, "U_PerfectPercent", percent);
        }

        /// <summary>
        /// 诚信值与违规次数加上给定的增量
        /// </summary>
        public int AddFaith(long userId, int faith, int commonErr, int maliceErr)
        {
            SqlParameter[] parms = {
                new SqlParameter("@U_ID", userId),
                new SqlParameter("@Faith", faith),
                new SqlParameter("@CommonErr", commonErr),
                new SqlParameter("@MaliceErr", maliceErr)
            };
            // Returns what ExecuteNonQuery reports for XYP_UpdateUserFaith; the four values are
            // passed as given.
            return SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_UpdateUserFaith", parms);
        }

        /// <summary>
        /// 更新 u_User 的一列（列名只来自本类）
        /// </summary>
        private static int Update(long userId, string column, object value)
        {
            // The value is bound as @Value, and null becomes an empty string, while an int such as
            // the completion percent is sent as is. Returns the rows updated, 0 when no U_ID
            // matches.
            return SqlHelper.ExecuteNonQuery(CommandType.Text, "update u_User set " + column + "=@Value where U_ID=@U_ID",
                new SqlParameter("@Value", value ?? ""), new SqlParameter("@U_ID", userId));
        }

        private static UserRegInfo ToInfo(DataRow row)
        {
            if (row == null)
                return null;
            UserRegInfo info = new UserRegInfo();
            info.UserId = MemberRows.Long(row, "U_ID");
            info.LoginName = MemberRows.Str(row, "U_Name");
            info.Password = MemberRows.Str(row, "U_PassWord");
            info.Question = MemberRows.Str(row, "U_Question");
            info.Answer = MemberRows.Str(row, "U_Answer");
            info.Email = MemberRows.Str(row, "U_Email");
            info.RegDate = Convert.ToDateTime(row["U_RegDate"]);
            info.Type = MemberRows.Bool(row, "U_Type");
            info.GradeId = MemberRows.Int(row, "UG_ID");
            info.TemplateName = MemberRows.Str(row, "U_TempName");
            info.PerfectPercent = MemberRows.Int(row, "U_PerfectPercent");
            // A_IsAudited has three states: NULL maps to Wait, true to Pass and false to NoPass.
            // For example, a view row with A_IsAudited NULL reads as Wait.
            bool? audited = MemberRows.NullableBool(row, "A_IsAudited");
            info.AuditingState = audited == null ? AuditingState.Wait : (audited.Value ? AuditingState.Pass : AuditingState.NoPass);
            return info;
        }
    }
}
