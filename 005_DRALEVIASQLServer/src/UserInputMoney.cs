/*
 * Records a member's top-up through the stored procedure XYP_InsertUserInputMoney and turns a
 * duplicate-key rejection from SQL Server into the return value -3 instead of an exception.
 */
using System.Data;
using System.Data.SqlClient;
using DRALEVIA.Core.Data;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 充值记录数据访问类（u_UserInputMoney）
    /// </summary>
    public class UserInputMoney : IUserInputMoney
    {
        /// <summary>
        /// 表上订单号唯一：同一订单号的第二笔（含同时到达的）被数据库拒绝，返回 -3
        /// </summary>
        public int Insert(UserInputMoneyInfo info)
        {
            // OrderID and PlatformFlag are sent as empty strings when null. An empty OrderID is
            // therefore also subject to the table's uniqueness.
            SqlParameter[] parms = {
                new SqlParameter("@U_ID", info.U_ID),
                new SqlParameter("@IM_Count", info.IM_Count),
                new SqlParameter("@PM_ID", info.PM_ID),
                new SqlParameter("@FT_ID", info.FT_ID),
                new SqlParameter("@UM_ID", info.UM_ID),
                new SqlParameter("@OrderID", info.OrderID ?? ""),
                new SqlParameter("@PlatformFlag", info.PlatformFlag ?? "")
            };
            try
            {
                return SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_InsertUserInputMoney", parms);
            }
            catch (SqlException e) when (e.Number == 2627 || e.Number == 2601)
            {
                // Reached only for SQL Server error 2627 (unique constraint) or 2601 (duplicate
                // key in a unique index). Any other SqlException still propagates to the caller.
                return -3;
            }
        }
    }
}
