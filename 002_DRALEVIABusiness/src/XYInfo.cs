/*
 * Operations shared by the modules' business items: building the related-items list for a detail
 * page, refreshing an item's publish time, and reading or bumping click counts. Each of these goes
 * to IXYInfo. Module names select the data in the data layer, and URLs are built from the WebInfo
 * site settings.
 */
using System.Data;
using System.Text;
using System.Net;
using DRALEVIA.Configuration;
using DRALEVIA.Core;
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 各模块商业信息的共同操作
    /// </summary>
    public class XYInfo
    {
        private static readonly IXYInfo dal = DataAccess.CreateXYInfo();

        /// <summary>
        /// 会员在模块中的最新 num 条已审核信息，为详细页的"相关信息"列表（链到 search/sell 详细页）；没有时为空串。
        /// 下级模块按其上级模块取信息。用 WebUtility 编码：不在网站中（如测试）用 HttpUtility 会启动 System.Web 的配置系统。
        /// </summary>
        public static string GetAboutInfo(string moduleName, long userId, int num)
        {
            ModuleInfo module = Module.Instance.GetItem(moduleName);
            // Only the query uses the parent name; the links below still carry the requested
            // moduleName.
            string baseName = module != null && module.PEName != "" ? module.PEName : moduleName;
            DataTable dt = dal.GetUserInfo(baseName, userId, num);
            // An empty result returns an empty string, not an empty list element.
            if (dt.Rows.Count == 0)
                return "";
            WebInfo web = WebInfo.Instance;
            StringBuilder html = new StringBuilder("<ul>");
            foreach (DataRow row in dt.Rows)
            {
                // IsBogusStatic picks the static-style path with the module and id in the file
                // name; otherwise the path uses a query string with flag and infoid.
                string url = web.IsBogusStatic
                    ? web.WebDomain + "search/sell-" + moduleName + "-" + row["InfoID"] + "." + web.WebSuffix
                    : web.WebDomain + "search/sell." + web.WebSuffix + "?flag=" + WebUtility.UrlEncode(moduleName) + "&infoid=" + row["InfoID"];
                // Titles pass through FiltrateKeyWord.LeachKeyWord before HTML encoding, and the
                // whole URL is HTML-encoded for the attribute.
                html.Append("<li><a href=\"").Append(WebUtility.HtmlEncode(url)).Append("\" target=\"_blank\">")
                    .Append(WebUtility.HtmlEncode(FiltrateKeyWord.LeachKeyWord(row["Title"].ToString()))).Append("</a></li>");
            }
            return html.Append("</ul>").ToString();
        }

        /// <summary>
        /// 刷新会员自己的一条信息（发布时间改为现在），返回给会员看的结果
        /// </summary>
        public static string RefreshInfo(DRALEVIA.Model.InfoType infoType, string moduleName, long userId, long infoId)
        {
            string[] modules = { "offer", "machining", "investment", "service", "job" };
            // The InfoType value indexes this array, so a value outside 0 to 4 throws
            // IndexOutOfRangeException; any positive row count counts as success.
            return dal.RefreshInfo(modules[(int)infoType], userId, infoId) > 0 ? "刷新成功" : "刷新失败";
        }
    
        /// <summary>
        /// 信息详细页、商铺页载入时取点击数（add 时先加一）：页面所属的 module（company 为商铺）、
        /// 模块 flag（商铺中为空或 job）、信息编号 id（商铺本身为空）与发布者 userId；没有该信息时为 -1
        /// </summary>
        public static int GetClickNum(string module, string flag, string id, long userId, bool add)
        {
            // The shop page itself is recognised by module company with an empty flag, and then
            // the publisher's userId is used as the info id.
            bool shop = module == "company" && flag == "";
            return dal.GetClickNum(shop ? "company" : flag, userId, shop ? userId : MyConvert.GetInt64(id), add);
        }
    }
}
