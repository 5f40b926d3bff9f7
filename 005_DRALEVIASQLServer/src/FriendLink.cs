/*
 * Manages members' links in XY_UserFirendLink. Insert and Update run stored procedures with one
 * shared parameter list, GetItem maps the first matching row into UserFirendLinkinfo, and Delete
 * removes rows by a list of LinkId values. The model's Url property is stored in the URL column.
 */
using System.Data;
using System.Data.SqlClient;
using DRALEVIA.Core.Data;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 会员友情链接数据访问类（XY_UserFirendLink）
    /// </summary>
    public class FriendLink : IFriendLink
    {
        public int Delete(string ids)
        {
            return MemberRows.Delete("XY_UserFirendLink", "where LinkId in (" + MemberRows.IdList(ids) + ")");
        }

        /// <summary>
        /// 取链接，没有时为 null
        /// </summary>
        public UserFirendLinkinfo GetItem(int linkId)
        {
            DataRow row = MemberRows.First("XY_UserFirendLink", "where LinkId=" + linkId);
            if (row == null)
                return null;
            UserFirendLinkinfo info = new UserFirendLinkinfo();
            info.LinkId = linkId;
            info.UserID = MemberRows.Long(row, "UserID");
            info.SiteName = MemberRows.Str(row, "SiteName");
            info.Url = MemberRows.Str(row, "URL");
            info.LogoUrl = MemberRows.Str(row, "LogoUrl");
            return info;
        }

        public int Insert(UserFirendLinkinfo info)
        {
            // Insert also sends @LinkId, taken from the model as it stands, because it reuses the
            // same list as Update.
            return SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_InsertUserFirendLink", Parameters(info));
        }

        /// <summary>
        /// 按 LinkId 修改 UserID 本人的链接
        /// </summary>
        public int Update(UserFirendLinkinfo info)
        {
            return SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_UpdateUserFirendLink", Parameters(info));
        }

        private static SqlParameter[] Parameters(UserFirendLinkinfo info)
        {
            // Null strings become empty strings, so the three text parameters are never null.
            return new SqlParameter[] {
                new SqlParameter("@LinkId", info.LinkId),
                new SqlParameter("@UserID", info.UserID),
                new SqlParameter("@SiteName", info.SiteName ?? ""),
                new SqlParameter("@URL", info.Url ?? ""),
                new SqlParameter("@LogoUrl", info.LogoUrl ?? "")
            };
        }
    }
}
