/*
 * Records bank remittances through the stored procedure XYP_InsertUserRemit and adjusts a member's
 * cash balance columns on u_UserGradeRelation with a direct update.
 */
using System.Data;
using System.Data.SqlClient;
using DRALEVIA.Core.Data;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 汇款记录（u_UserRemit）与现金帐户（u_UserGradeRelation 的 UGR_Money、UGR_LeftMoney）数据访问类
    /// </summary>
    public class UserRemit : IUserRemit
    {
        public int Insert(UserRemitInfo info)
        {
            // Null text fields are sent as empty strings. R_Time and R_Money are passed as given.
            SqlParameter[] parms = {
                new SqlParameter("@U_ID", info.U_ID),
                new SqlParameter("@R_Name", info.R_Name ?? ""),
                new SqlParameter("@R_Tephone", info.R_Tephone ?? ""),
                new SqlParameter("@R_Email", info.R_Email ?? ""),
                new SqlParameter("@R_Time", info.R_Time),
                new SqlParameter("@R_RName", info.R_RName ?? ""),
                new SqlParameter("@R_Money", info.R_Money),
                new SqlParameter("@R_Account", info.R_Account ?? ""),
                new SqlParameter("@R_CAccount", info.R_CAccount ?? ""),
                new SqlParameter("@R_Bank", info.R_Bank ?? "")
            };
            return SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_InsertUserRemit", parms);
        }

        public int UpdateMoney(long userId, decimal money)
        {
            // UGR_Money and UGR_LeftMoney both grow by the same amount in one statement, so they
            // move together. For example, 100 on balances 500/300 gives 600/400, and a negative
            // amount lowers both. The filter is only U_ID, so every relation row the member has is
            // changed.
            return SqlHelper.ExecuteNonQuery(CommandType.Text,
                "update u_UserGradeRelation set UGR_Money=UGR_Money+@Money, UGR_LeftMoney=UGR_LeftMoney+@Money where U_ID=@U_ID",
                new SqlParameter("@Money", money), new SqlParameter("@U_ID", userId));
        }
    }
}
