/*
 * Offers operations shared by several modules' business listings, driven by modules, which maps a
 * module name (in any case) to its table, view, id column, title column and time column.
 * GetUserInfo reads a member's audited listings from the view, and RefreshInfo sets one listing's
 * time column to now in the table. An unknown module returns an empty table or 0 without touching
 * the database.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DRALEVIA.Core.Data;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 各模块商业信息的共同操作；模块（offer、machining、investment、service、job）对应的表、视图与列见 modules
    /// </summary>
    public class XYInfo : IXYInfo
    {
        // 模块 -> 表、视图、编号列、标题列、发布时间列
        private static readonly Dictionary<string, string[]> modules = new Dictionary<string, string[]>(System.StringComparer.OrdinalIgnoreCase) {
            { "offer", new[] { "i_Supply", "XYV_Supply", "SD_ID", "SD_Title", "SD_PublishDate" } },
            { "machining", new[] { "i_Demand", "XYV_Demand", "SD_ID", "SD_Title", "SD_PublishDate" } },
            { "investment", new[] { "i_InviteBusinessmanInfo", "XYV_InviteBusinessmanInfo", "IBI_ID", "IBI_Title", "IBI_PublishDate" } },
            { "service", new[] { "i_ServiceInfo", "XYV_ServiceInfo", "S_ID", "S_Title", "S_AddTime" } },
            { "job", new[] { "i_Engageinfo", "XYV_Engageinfo", "EI_ID", "EI_Job", "EI_AddDate" } }
        };

        /// <summary>
        /// 会员在模块中最新的 num 条已审核信息（列 InfoID、Title），模块未知时为空表
        /// </summary>
        public DataTable GetUserInfo(string moduleName, long userId, int num)
        {
            string[] m;
            if (!modules.TryGetValue(moduleName ?? "", out m))
                return new DataTable();
            // Only rows with A_IsAudited=1 are returned, newest first by the module's time column.
            // For example, num 5 for offer selects the top 5 SD_ID and SD_Title from XYV_Supply,
            // and num 0 gives no rows.
            return SqlHelper.ExecuteTable(CommandType.Text,
                "select top " + num + " " + m[2] + " as InfoID, " + m[3] + " as Title from " + m[1] +
                " where A_IsAudited=1 and U_ID=@U_ID order by " + m[4] + " desc",
                new SqlParameter("@U_ID", userId));
        }

        /// <summary>
        /// 把会员自己的一条信息的发布时间改为现在，返回影响的行数
        /// </summary>
        public int RefreshInfo(string moduleName, long userId, long infoId)
        {
            string[] m;
            if (!modules.TryGetValue(moduleName ?? "", out m))
                return 0;
            // The U_ID condition limits the change to the member's own listing, so another
            // member's id updates 0 rows. getdate() takes the database server's clock.
            return SqlHelper.ExecuteNonQuery(CommandType.Text,
                "update " + m[0] + " set " + m[4] + "=getdate() where " + m[2] + "=@ID and U_ID=@U_ID",
                new SqlParameter("@ID", infoId), new SqlParameter("@U_ID", userId));
        }
    }
}
