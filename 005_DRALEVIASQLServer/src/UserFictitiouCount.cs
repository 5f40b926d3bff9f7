/*
 * Manages a member's virtual currency account in u_UserFictitiouCount: reading the total and
 * balance, adding to both, and deducting from the balance only.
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
    /// 会员虚拟币帐户数据访问类（u_UserFictitiouCount）
    /// </summary>
    public class UserFictitiouCount : IUserFictitiouCount
    {
        public UserFictitiouCountInfo GetItem(long userId)
        {
            DataRow row = MemberRows.First("u_UserFictitiouCount", "where U_ID=" + userId);
            if (row == null)
                return null;
            UserFictitiouCountInfo info = new UserFictitiouCountInfo();
            info.C_ID = MemberRows.Long(row, "C_ID");
            info.U_ID = userId;
            // Both money columns are converted directly with Convert.ToDecimal, so they must hold
            // values.
            info.C_SumMoney = Convert.ToDecimal(row["C_SumMoney"]);
            info.C_LeftMoney = Convert.ToDecimal(row["C_LeftMoney"]);
            return info;
        }

        /// <summary>
        /// 帐户的累计与余额各加 money，会员还没有帐户时新建
        /// </summary>
        public int AddMoney(long userId, decimal money)
        {
            // Tries the update first: total 100 and balance 40 with money 25 become 125 and 65,
            // and the changed row count is returned.
            int rows = SqlHelper.ExecuteNonQuery(CommandType.Text,
                "update u_UserFictitiouCount set C_SumMoney=C_SumMoney+@Money, C_LeftMoney=C_LeftMoney+@Money where U_ID=@U_ID",
                new SqlParameter("@Money", money), new SqlParameter("@U_ID", userId));
            if (rows > 0)
                return rows;
            // Reached only when no row matched, so the account is created with both total and
            // balance equal to money, e.g. AddMoney(7, 25) makes 25 and 25.
            return SqlHelper.ExecuteNonQuery(CommandType.Text,
                "insert into u_UserFictitiouCount (U_ID, C_SumMoney, C_LeftMoney) values (@U_ID, @Money, @Money)",
                new SqlParameter("@Money", money), new SqlParameter("@U_ID", userId));
        }

        /// <summary>
        /// 帐户余额减 money
        /// </summary>
        public int DeductMoney(long userId, decimal money)
        {
            // Only C_LeftMoney changes and C_SumMoney keeps the amount ever added: a balance of 65
            // minus 15 gives 50. Returns 0 when the member has no account row.
            return SqlHelper.ExecuteNonQuery(CommandType.Text, "update u_UserFictitiouCount set C_LeftMoney=C_LeftMoney-@Money where U_ID=@U_ID",
                new SqlParameter("@Money", money), new SqlParameter("@U_ID", userId));
        }
    }
}
