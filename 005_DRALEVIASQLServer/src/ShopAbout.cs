/*
 * Loads a template's shop about.xml from under the site's /templates/ folder and builds a
 * ShopAboutInfo from the children of its about element, returning null when the path leaves that
 * folder, the file is absent or no child has every attribute.
 */
using System;
using System.Web;
using System.Xml;
using System.IO;
using DRALEVIA.Model;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.SQLServer
{
    public class ShopAbout:IShopAbout
    {
        /// <summary>
        /// 获取模版商城App ABOUT内容信息
        /// </summary>
        /// <param name="temppath"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public ShopAboutInfo GetItem(string temppath, string name)
        {
            ShopAboutInfo info = null;
            string baseDir = Path.GetFullPath(HttpContext.Current.Server.MapPath("/templates/"));
            // The trailing separator stops the prefix check below from accepting a sibling folder
            // such as /templates2/.
            if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
                baseDir += Path.DirectorySeparatorChar;
            string filePath = Path.GetFullPath(HttpContext.Current.Server.MapPath("/templates/" + temppath + "/shop/" + name + "/about.xml"));
            // Both paths are normalized, so a temppath or name whose .. segments resolve outside
            // templates returns null here.
            if (!filePath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
                return info;
            if (File.Exists(filePath))
            {
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, DTD or external entity references in the file are not fetched.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(filePath);
                foreach(XmlNode xn in xmlDoc.SelectSingleNode("about").ChildNodes)
                {
                    if (xn.Attributes == null)
                        continue;
                    XmlAttribute xa = xn.Attributes["name"];
                    XmlAttribute xac=xn.Attributes["cname"];
                    XmlAttribute xaa=xn.Attributes["author"];
                    XmlAttribute xacr = xn.Attributes["createdate"];
                    XmlAttribute xav = xn.Attributes["ver"];
                    XmlAttribute xaco = xn.Attributes["copyright"];
                    // Each child with all six attributes replaces info, so the last complete one
                    // wins.
                    if (xa != null && xac != null && xaa != null && xacr != null && xav != null && xaco != null)
                    {
                        info = new ShopAboutInfo(xa.Value, xac.Value, xaa.Value, xacr.Value, xav.Value, xaco.Value);
                    }
                }
            }
            return info;
        }
    }
}
