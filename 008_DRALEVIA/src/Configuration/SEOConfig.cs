/*
 * Supplies per-page SEO text for the front end. Only the append-site-name flag comes from
 * seoconfig.config. The module index, list and detail settings are queried from the database on
 * every call and are not cached with the file. All three queries go through Read, which maps a
 * module name to its stored key and turns the first matching row into an SEOInfo.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DRALEVIA.Core.Data;

namespace DRALEVIA.Configuration
{
    /// <summary>
    /// 前台页面的SEO（页面基类的 SEO）：标题是否附加网站名称读自 config/seoconfig.config；
    /// 各页的设置是后台所存的，模块首页读自 b_IndexSEO，列表页与详细页读自 b_SEOInfo
    /// </summary>
    public class SEOConfig : ConfigFile<SEOConfig>
    {
        /// <summary>标题后是否加网站名称</summary>
        public bool IsAppendWebName { get; set; }

        /// <summary>后台以 -5 至 -1 存这几个页面的设置（xymanage/SEO），其余页面按模块英文名</summary>
        private static readonly string[] Pages = { "webindex", "brand", "company", "news", "job" };

        /// <summary>模块首页的SEO，未设置时返回null</summary>
        public SEOInfo GetIndexPageSEO(string module)
        {
            // A constant 0 fills the fifth column, so module index settings never append the
            // category name.
            return Read("IS_Title, IS_DSP, IS_KW, IS_Robots, 0", "b_IndexSEO", module);
        }

        /// <summary>列表页的SEO，未设置时返回null</summary>
        public SEOInfo GetListPageSEO(string module)
        {
            // The constant 1 in the fourth position makes list pages always allow indexing, and
            // the fifth column decides whether the category name is appended.
            return Read("SO_ListTitle, SO_ListDSP, SO_ListKW, 1, SO_ListTitleIsMaching", "b_SEOInfo", module);
        }

        /// <summary>详细页的SEO，未设置时返回null</summary>
        public SEOInfo GetInfoPageSEO(string module)
        {
            // Same column order as the list query, using the detail-page columns.
            return Read("SO_InfoTitle, SO_InfoDSP, SO_InfoKW, 1, SO_InfoTitleIsMaching", "b_SEOInfo", module);
        }

        /// <summary>
        /// columns 依次为标题、描述、关键字、是否收录、是否附加类别名
        /// </summary>
        private static SEOInfo Read(string columns, string table, string module)
        {
            // The module name is matched against Pages in lower case, and null is treated as
            // empty.
            int page = Array.IndexOf(Pages, (module ?? "").ToLowerInvariant());
            // For example, webindex is at index 0 and is looked up as 0-5 = -5, and job at index 4
            // as -1. Any other module name is passed unchanged. Only the module value is a
            // parameter; the column and table text come from the three callers.
            DataTable dt = SqlHelper.ExecuteTable(CommandType.Text, "select " + columns + " from " + table + " where ModuleName=@ModuleName",
                new SqlParameter("@ModuleName", page < 0 ? module ?? "" : (page - Pages.Length).ToString()));
            // No stored row means the page has no settings, so null is returned.
            if (dt.Rows.Count == 0)
                return null;
            // If several rows share the module name, only the first is used.
            DataRow row = dt.Rows[0];
            // Columns map to properties by position, not by name, so every query must list its
            // five values in the same order.
            return new SEOInfo { Title = row[0].ToString(), Description = row[1].ToString(), Keywords = row[2].ToString(),
                IsRobots = Convert.ToBoolean(row[3]), IsMatch = Convert.ToBoolean(row[4]) };
        }
    }

    /// <summary>
    /// 一个页面的SEO设置，文字中的 {keyword} 由页面替换
    /// </summary>
    public class SEOInfo
    {
        /// <summary>
        /// The text properties default to empty, so an SEOInfo built in code never starts with null
        /// text.
        /// </summary>
        public string Title { get; set; } = "";
        public string Description { get; set; } = "";
        public string Keywords { get; set; } = "";
        /// <summary>是否允许搜索引擎收录</summary>
        public bool IsRobots { get; set; }
        /// <summary>是否附加信息的分类名</summary>
        public bool IsMatch { get; set; }
    }
}
