/*
 * Writes rows of the ad table b_AdInfo. Insert adds one ad built from an AdPlaceInfo, and Delete
 * removes every ad whose AD_ID is in a list built from ids; both return the row count the data
 * layer reports.
 */
using System.Data;
using System.Data.SqlClient;
using DRALEVIA.Core.Data;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 广告条数据访问类（b_AdInfo）
    /// </summary>
    public class AdPlace : IAdPlace
    {
        public int Delete(string ids)
        {
            // The ids text is passed through MemberRows.IdList and placed inside the SQL in (...)
            // list, so one call can remove several ads.
            return MemberRows.Delete("b_AdInfo", "where AD_ID in (" + MemberRows.IdList(ids) + ")");
        }

        public int Insert(AdPlaceInfo info)
        {
            // The optional text fields (link, note, picture, alt) are sent as empty strings when
            // null. AP_ID, AD_Name, AD_Type and AD_Isuse are sent as they are.
            return SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into b_AdInfo (AP_ID, AD_Name, AD_LinkURL, AD_Type, AD_NoteText, AD_PicURL, AD_Alt, AD_Isuse)" +
                " values (@AP_ID, @AD_Name, @AD_LinkURL, @AD_Type, @AD_NoteText, @AD_PicURL, @AD_Alt, @AD_Isuse)",
                new SqlParameter("@AP_ID", info.AP_ID), new SqlParameter("@AD_Name", info.AD_Name), new SqlParameter("@AD_LinkURL", info.AD_LinkURL ?? ""),
                new SqlParameter("@AD_Type", info.AD_Type), new SqlParameter("@AD_NoteText", info.AD_NoteText ?? ""), new SqlParameter("@AD_PicURL", info.AD_PicURL ?? ""),
                new SqlParameter("@AD_Alt", info.AD_Alt ?? ""), new SqlParameter("@AD_Isuse", info.AD_Isuse));
        }
    }
}
