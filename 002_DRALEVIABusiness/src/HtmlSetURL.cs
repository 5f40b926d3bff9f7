/*
 * Reads URL rewrite rules from the rule file under a given site root and writes them back.
 */
using System;
using System.Collections.Generic;
using DRALEVIA.Model;
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 伪静态地址规则（站点根目录 root 下的规则文件）
    /// </summary>
    public class HtmlSetURL
    {
        private static readonly IHtmlSetURL dal = DataAccess.CreateHtmlSetURL();

        public List<HtmlSetURLInfo> GetList(string root)
        {
            return dal.GetList(root);
        }

        public HtmlSetURLInfo GetItem(string root, string name)
        {
            return dal.GetItem(root, name);
        }

        /// <summary>
        /// 保存规则到本站（应用程序根目录）的规则文件
        /// </summary>
        public int Update(HtmlSetURLInfo info)
        {
            // Writes always go to the application's own base directory, while reads take the root
            // from the caller.
            return dal.Update(AppDomain.CurrentDomain.BaseDirectory, info);
        }
    }
}
