/*
 * Reads and edits URL rewrite rules stored as rule elements in HtmlSetURL.config under the given
 * root folder. Every call reloads the file through Load, so nothing is cached and a change saved
 * by Update is seen by the next read. Rules are matched by their name attribute, ignoring case.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using DRALEVIA.Model;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 伪静态地址规则，保存在站点根目录的 HtmlSetURL.config 中（每条规则一个 rule 元素）
    /// </summary>
    public class HtmlSetURL : IHtmlSetURL
    {
        private static XmlDocument Load(string root)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(root, "HtmlSetURL.config"));
            return doc;
        }

        private static HtmlSetURLInfo ToInfo(XmlElement e)
        {
            // GetAttribute returns an empty string for a missing attribute, so a rule lacking one
            // still yields an object.
            return new HtmlSetURLInfo(e.GetAttribute("name"), e.GetAttribute("path"), e.GetAttribute("pattern"),
                e.GetAttribute("page"), e.GetAttribute("querystring"));
        }

        /// <summary>
        /// 全部规则，按文件中的顺序
        /// </summary>
        public List<HtmlSetURLInfo> GetList(string root)
        {
            List<HtmlSetURLInfo> list = new List<HtmlSetURLInfo>();
            // GetElementsByTagName searches all descendants, so rule elements at any depth are
            // included, in document order.
            foreach (XmlElement e in Load(root).DocumentElement.GetElementsByTagName("rule"))
                list.Add(ToInfo(e));
            return list;
        }

        /// <summary>
        /// 名为 name 的规则，没有时为 null
        /// </summary>
        public HtmlSetURLInfo GetItem(string root, string name)
        {
            // When several rules share a name, the first one in file order is returned.
            foreach (HtmlSetURLInfo info in GetList(root))
                if (info.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
                    return info;
            return null;
        }

        /// <summary>
        /// 修改同名的规则并保存文件；返回修改的条数
        /// </summary>
        public int Update(string root, HtmlSetURLInfo info)
        {
            XmlDocument doc = Load(root);
            foreach (XmlElement e in doc.DocumentElement.GetElementsByTagName("rule"))
            {
                if (!e.GetAttribute("name").Equals(info.Name, StringComparison.OrdinalIgnoreCase))
                    continue;
                // Only the first matching rule is changed, and the file is saved right away. With
                // no match the file is not written.
                e.SetAttribute("path", info.Path);
                e.SetAttribute("pattern", info.Pattern);
                e.SetAttribute("page", info.Page);
                e.SetAttribute("querystring", info.QueryString);
                doc.Save(Path.Combine(root, "HtmlSetURL.config"));
                return 1;
            }
            return 0;
        }
    }
}
