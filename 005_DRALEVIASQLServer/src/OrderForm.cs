/*
 * Stores one online order by calling the stored procedure XYP_InsertOrderForm with the ids,
 * quantity and contact details from an OrderFormInfo, and returns ExecuteNonQuery's count.
 */
using System.Data;
using System.Data.SqlClient;
using DRALEVIA.Core.Data;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 在线订购数据访问类（u_OrderForm）
    /// </summary>
    public class OrderForm : IOrderForm
    {
        public int Insert(OrderFormInfo info)
        {
            // The three contact fields become empty strings when null, while the ids and OF_Num
            // are passed as they are.
            SqlParameter[] parms = {
                new SqlParameter("@SD_ID", info.SD_ID),
                new SqlParameter("@U_ID", info.U_ID),
                new SqlParameter("@UR_ID", info.UR_ID),
                new SqlParameter("@OF_Num", info.OF_Num),
                new SqlParameter("@OF_LinkMan", info.OF_LinkMan ?? ""),
                new SqlParameter("@OF_LinkTel", info.OF_LinkTel ?? ""),
                new SqlParameter("@OF_LinkAddress", info.OF_LinkAddress ?? "")
            };
            return SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_InsertOrderForm", parms);
        }
    }
}
