/*
 * Reads a shop template's about.xml into a ShopAboutInfo. GetItem maps the file under the site
 * root and returns null when either the file or a first element under the root about is missing.
 * Otherwise it copies that element's attributes. The access attribute is mapped onto
 * ShopTemplateAccess, which decides whether user holds grade ids or member ids.
 */
using System;
using System.IO;
using System.Web;
using System.Xml;

namespace DRALEVIA.Template
{
    /// <summary>
    /// 商铺模板的授权方式：None 按会员等级（ShopAboutInfo.User 为等级编号列表或 all），User 按会员编号
    /// </summary>
    public enum ShopTemplateAccess
    {
        /// <summary>
        /// Any access value other than "User", including an empty or missing attribute, becomes
        /// None.
        /// </summary>
        None,
        User
    }

    /// <summary>
    /// 商铺模板的说明：about.xml 根元素 about 下第一个元素的属性
    /// cname、author、createdate、ver、copyright、access（None 或 User）、user（逗号分隔的编号或 all）
    /// </summary>
    public class ShopAboutInfo
    {
        public string CName { get; set; } = "";
        public string Author { get; set; } = "";
        public string CreateDate { get; set; } = "";
        public string Ver { get; set; } = "";
        public string Copyright { get; set; } = "";
        /// <summary>access 属性的原文</summary>
        public string AccessStr { get; set; } = "";
        public ShopTemplateAccess Access { get; set; }
        public string User { get; set; } = "";
    }

    /// <summary>
    /// 读商铺模板的说明文件 /templates/{templatePath}/shop/{name}/about.xml
    /// </summary>
    public class ShopAbout
    {
        /// <summary>
        /// 模板的说明，没有说明文件时为 null
        /// </summary>
        public static ShopAboutInfo GetItem(string templatePath, string name)
        {
            // A path starting with "/" resolves from the application root; templatePath and name
            // are joined into it as given.
            string file = HttpContext.Current.Server.MapPath("/templates/" + templatePath + "/shop/" + name + "/about.xml");
            if (!File.Exists(file))
                return null;
            XmlDocument doc = new XmlDocument();
            // With no resolver, external DTDs and entities are not fetched while loading.
            doc.XmlResolver = null;
            doc.Load(file);
            XmlElement e = doc.SelectSingleNode("about/*") as XmlElement;
            if (e == null)
                return null;
            ShopAboutInfo info = new ShopAboutInfo();
            // GetAttribute returns "" for a missing attribute, so every string property stays
            // non-null.
            info.CName = e.GetAttribute("cname");
            info.Author = e.GetAttribute("author");
            info.CreateDate = e.GetAttribute("createdate");
            info.Ver = e.GetAttribute("ver");
            info.Copyright = e.GetAttribute("copyright");
            info.AccessStr = e.GetAttribute("access");
            // The check ignores case, so "user" and "USER" also give User.
            info.Access = info.AccessStr.Equals("User", StringComparison.OrdinalIgnoreCase) ? ShopTemplateAccess.User : ShopTemplateAccess.None;
            info.User = e.GetAttribute("user");
            return info;
        }
    }
}
