/*
 * Stores a member's invoice request by passing the UserInvoiceInfo fields to the stored procedure
 * XYP_InsertInvoice and returning what SqlHelper.ExecuteNonQuery reports.
 */
using System.Data;
using System.Data.SqlClient;
using DRALEVIA.Core.Data;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 发票申请数据访问类（u_Invoice）
    /// </summary>
    public class UserInvoice : IUserInvoice
    {
        public int Insert(UserInvoiceInfo info)
        {
            // Each text field becomes an empty string when null. I_Money and I_IsFlag are passed
            // through unchanged, with no range check made in this method.
            SqlParameter[] parms = {
                new SqlParameter("@U_ID", info.U_ID),
                new SqlParameter("@I_Title", info.I_Title ?? ""),
                new SqlParameter("@I_Money", info.I_Money),
                new SqlParameter("@I_Product", info.I_Product ?? ""),
                new SqlParameter("@I_Content", info.I_Content ?? ""),
                new SqlParameter("@I_Name", info.I_Name ?? ""),
                new SqlParameter("@I_Address", info.I_Address ?? ""),
                new SqlParameter("@I_PostCode", info.I_PostCode ?? ""),
                new SqlParameter("@I_IsFlag", info.I_IsFlag)
            };
            return SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_InsertInvoice", parms);
        }
    }
}
