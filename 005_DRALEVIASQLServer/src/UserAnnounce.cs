/*
 * Saves and reads a member's shop announcement in u_UserAnnounce; one stored procedure,
 * XYP_InsertAndUpdateUserAnnounce, handles both the first save and later saves.
 */
using System.Data;
using System.Data.SqlClient;
using DRALEVIA.Core.Data;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 商铺公告数据访问类（u_UserAnnounce）
    /// </summary>
    public class UserAnnounce : IUserAnnounce
    {
        public int InsertAndUpdate(UserAnnounceInfo info)
        {
            // Null content is sent as "".
            return SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_InsertAndUpdateUserAnnounce",
                new SqlParameter("@UserID", info.UserID), new SqlParameter("@Centent", info.Centent ?? ""));
        }

        public string GetContent(long userId)
        {
            DataRow row = MemberRows.First("u_UserAnnounce", "where UserID=" + userId);
            // A member with no announcement gets "" rather than null.
            return row == null ? "" : MemberRows.Str(row, "Centent");
        }
    }
}
