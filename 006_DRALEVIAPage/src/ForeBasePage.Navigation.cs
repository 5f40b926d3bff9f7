using System.Collections.Generic;
using System.Web;
using DRALEVIA.Business;
using DRALEVIA.Model;

namespace DRALEVIA.Page
{
    /// <summary>
    /// 当前位置（pageinfo.Navigation）与分类名：按模块取分类从顶级到本级的路径
    /// </summary>
    public partial class ForeBasePage
    {
        /// <summary>
        /// 分类列表页的地址；各模块的页面按其分类的地址格式重写，为空时导航中不加链接
        /// </summary>
        protected virtual string GetHref(string moduleName, long typeId)
        {
            return "";
        }

        /// <summary>
        /// 当前位置：首页 &gt; 各级分类（链接为 GetHref）
        /// </summary>
        protected void UpdateNavigation(string moduleName, long typeId)
        {
            string nav = "<a href=\"" + HttpUtility.HtmlAttributeEncode(config.WebURL) + "\">首页</a>";
            foreach (KeyValuePair<long, string> item in GetClassPath(moduleName, typeId))
            {
                string href = GetHref(moduleName, item.Key);
                string name = HttpUtility.HtmlEncode(item.Value);
                nav += " &gt; " + (href == "" ? name : "<a href=\"" + HttpUtility.HtmlAttributeEncode(href) + "\">" + name + "</a>");
            }
            pageinfo.Navigation = nav;
        }

        /// <summary>
        /// 从顶级到本级的分类名，以 _ 连接（用于SEO文字）
        /// </summary>
        protected string GetAllClassNameForSEO(string moduleName, long typeId)
        {
            List<string> names = new List<string>();
            foreach (KeyValuePair<long, string> item in GetClassPath(moduleName, typeId))
                names.Add(item.Value);
            return string.Join("_", names.ToArray());
        }

        /// <summary>
        /// 从顶级到本级的分类（编号、名称）；资讯的分类为频道
        /// </summary>
        private static List<KeyValuePair<long, string>> GetClassPath(string moduleName, long typeId)
        {
            List<KeyValuePair<long, string>> path = new List<KeyValuePair<long, string>>();
            if (moduleName == "news")
            {
                NewsTitles titles = new NewsTitles();
                for (int id = (int)typeId, n = 0; id > 0 && n < 20; n++)
                {
                    NewsTitlesInfo info = titles.GetItem(id);
                    if (info == null)
                        break;
                    path.Insert(0, new KeyValuePair<long, string>(id, info.NT_Name));
                    id = info.NT_PID;
                }
            }
            return path;
        }
    }
}
