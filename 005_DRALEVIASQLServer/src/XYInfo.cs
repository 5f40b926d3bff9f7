/*
 * Runs the same few queries against five kinds of business info by looking up table and column
 * names for the module in a case-insensitive map. A separate company array serves member shops in
 * GetClickNum only. Every name array uses the same slots (0 table, 1 view, 2 id column, 3 title
 * column, 4 publish-time column, 5 click-count column), and each query is built by indexing those
 * slots. An unknown module name gets an empty table, 0 or -1 instead of a query.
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
        // 模块 -> 表、视图、编号列、标题列、发布时间列、点击数列
        private static readonly Dictionary<string, string[]> modules = new Dictionary<string, string[]>(System.StringComparer.OrdinalIgnoreCase) {
            { "offer", new[] { "i_Supply", "XYV_Supply", "SD_ID", "SD_Title", "SD_PublishDate", "SD_ClickNum" } },
            { "machining", new[] { "i_Demand", "XYV_Demand", "SD_ID", "SD_Title", "SD_PublishDate", "SD_ClickNum" } },
            { "investment", new[] { "i_InviteBusinessmanInfo", "XYV_InviteBusinessmanInfo", "IBI_ID", "IBI_Title", "IBI_PublishDate", "IBI_ClickNum" } },
            { "service", new[] { "i_ServiceInfo", "XYV_ServiceInfo", "S_ID", "S_Title", "S_AddTime", "S_ClickNum" } },
            { "job", new[] { "i_Engageinfo", "XYV_Engageinfo", "EI_ID", "EI_Job", "EI_AddDate", "EI_ClickNum" } }
        };
        // 企业会员的商铺：资料表、编号列、点击数列
        private static readonly string[] company = { "u_userinfo", "", "U_ID", "", "", "U_ClickNum" };

        /// <summary>
        /// 会员在模块中最新的 num 条已审核信息（列 InfoID、Title），模块未知时为空表
        /// </summary>
        public DataTable GetUserInfo(string moduleName, long userId, int num)
        {
            string[] m;
            // A null module name becomes "" so TryGetValue is never given a null key; "" matches
            // no module.
            if (!modules.TryGetValue(moduleName ?? "", out m))
                return new DataTable();
            // num is written into top, so for offer with num 5 the text reads "select top 5 SD_ID
            // as InfoID, SD_Title as Title from XYV_Supply ..." and returns this user's audited
            // rows, newest publish time first.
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
            // Writes to the table in slot 0, not the view. The U_ID condition matches only rows
            // owned by userId, so another user's infoId gives 0.
            return SqlHelper.ExecuteNonQuery(CommandType.Text,
                "update " + m[0] + " set " + m[4] + "=getdate() where " + m[2] + "=@ID and U_ID=@U_ID",
                new SqlParameter("@ID", infoId), new SqlParameter("@U_ID", userId));
        }
    
        /// <summary>
        /// 会员 userId 的一条信息（模块 company 为会员的商铺，infoId 即 userId）的点击数，add 时先加一；
        /// 没有该信息或模块未知时为 -1
        /// </summary>
        public int GetClickNum(string moduleName, long userId, long infoId, bool add)
        {
            // m starts as the company array and keeps it only when moduleName is exactly
            // "company". That test is case-sensitive while the map ignores case, so "Company"
            // falls through to the map and gets -1.
            string[] m = company;
            if (moduleName != "company" && !modules.TryGetValue(moduleName ?? "", out m))
                return -1;
            // For company, slot 2 is U_ID, so the clause becomes "where U_ID=@ID and U_ID=@U_ID"
            // and matches only when infoId equals userId.
            string where = " where " + m[2] + "=@ID and U_ID=@U_ID";
            // The increment runs before the read, so the count returned includes this click; the
            // update's own result is not checked.
            if (add)
                SqlHelper.ExecuteNonQuery(CommandType.Text, "update " + m[0] + " set " + m[5] + "=" + m[5] + "+1" + where,
                    new SqlParameter("@ID", infoId), new SqlParameter("@U_ID", userId));
            DataTable dt = SqlHelper.ExecuteTable(CommandType.Text, "select " + m[5] + " from " + m[0] + where,
                new SqlParameter("@ID", infoId), new SqlParameter("@U_ID", userId));
            // No row gives -1; otherwise the first column of the first row is converted to int.
            return dt.Rows.Count == 0 ? -1 : System.Convert.ToInt32(dt.Rows[0][0]);
        }
    }
}
