/*
 * Records which companies a member has viewed contact details for, kept as one Companyids string
 * per user in u_UserData. Insert and Update call their own stored procedures but share the
 * Parameters builder, and GetItem reads the row back.
 */
using System.Data;
using System.Data.SqlClient;
using DRALEVIA.Core.Data;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 会员查看过联系方式的公司数据访问类（u_UserData）
    /// </summary>
    public class UserData : IUserData
    {
        public int Insert(DRALEVIA.Model.UserData info)
        {
            // GetItem returning null shows that the member has no row yet.
            return SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_InsertUserData", Parameters(info));
        }

        public int Update(DRALEVIA.Model.UserData info)
        {
            return SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_UpdateUserData", Parameters(info));
        }

        /// <summary>
        /// 没有记录时为 null
        /// </summary>
        public DRALEVIA.Model.UserData GetItem(long userId)
        {
            DataRow row = MemberRows.First("u_UserData", "where U_ID=" + userId);
            if (row == null)
                return null;
            DRALEVIA.Model.UserData info = new DRALEVIA.Model.UserData();
            info.Uid = userId;
            // Companyids is returned as the stored string; it is not split here.
            info.Companyids = MemberRows.Str(row, "Companyids");
            return info;
        }

        private static SqlParameter[] Parameters(DRALEVIA.Model.UserData info)
        {
            // A null Companyids is sent as "".
            return new SqlParameter[] {
                new SqlParameter("@U_ID", info.Uid),
                new SqlParameter("@Companyids", info.Companyids ?? "")
            };
        }
    }
}
