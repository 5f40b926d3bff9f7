/*
 * Stores a personal member's profile in u_Individual, keyed by U_ID. Insert and Update call their
 * stored procedures with the same parameter list, so both send every field, including U_ID.
 * GetItem reads the row back through MemberRows helpers. The model's Telephone maps to the
 * UI_LinkTelephone column and AreaID maps to Area_ID.
 */
using System.Data;
using System.Data.SqlClient;
using DRALEVIA.Core.Data;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 个人会员资料数据访问类（u_Individual）
    /// </summary>
    public class Individual : IIndividual
    {
        public int Insert(IndividualInfo info)
        {
            return SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_InsertIndividual", Parameters(info));
        }

        public int Update(IndividualInfo info)
        {
            return SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_UpdateIndividual", Parameters(info));
        }

        /// <summary>
        /// 取个人资料，没有时为 null
        /// </summary>
        public IndividualInfo GetItem(long userId)
        {
            // The model's U_ID is set from the argument, not read from the row.
            DataRow row = MemberRows.First("u_Individual", "where U_ID=" + userId);
            if (row == null)
                return null;
            IndividualInfo info = new IndividualInfo();
            info.U_ID = userId;
            info.UI_Name = MemberRows.Str(row, "UI_Name");
            info.UI_Sex = MemberRows.Bool(row, "UI_Sex");
            info.UI_Code = MemberRows.Str(row, "UI_Code");
            info.UI_Address = MemberRows.Str(row, "UI_Address");
            info.UI_Postcode = MemberRows.Str(row, "UI_Postcode");
            info.UI_Mobil = MemberRows.Str(row, "UI_Mobil");
            info.Telephone = MemberRows.Str(row, "UI_LinkTelephone");
            info.AreaID = MemberRows.Int(row, "Area_ID");
            info.U_Email = MemberRows.Str(row, "U_Email");
            info.UI_Flag = MemberRows.Int(row, "UI_Flag");
            return info;
        }

        private static SqlParameter[] Parameters(IndividualInfo info)
        {
            // Null text fields go as empty strings, while UI_Sex, Area_ID and UI_Flag are passed
            // as they are.
            return new SqlParameter[] {
                new SqlParameter("@U_ID", info.U_ID),
                new SqlParameter("@UI_Name", info.UI_Name ?? ""),
                new SqlParameter("@UI_Sex", info.UI_Sex),
                new SqlParameter("@UI_Code", info.UI_Code ?? ""),
                new SqlParameter("@UI_Address", info.UI_Address ?? ""),
                new SqlParameter("@UI_Postcode", info.UI_Postcode ?? ""),
                new SqlParameter("@UI_Mobil", info.UI_Mobil ?? ""),
                new SqlParameter("@UI_LinkTelephone", info.Telephone ?? ""),
                new SqlParameter("@Area_ID", info.AreaID),
                new SqlParameter("@U_Email", info.U_Email ?? ""),
                new SqlParameter("@UI_Flag", info.UI_Flag)
            };
        }
    }
}
