using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace DRALEVIA.Configuration
{
    /// <summary>
    /// 前台页面的SEO设置：config/seoconfig.config（页面基类的 SEO）
    /// </summary>
    public class SEOConfig : ConfigFile<SEOConfig>
    {
        /// <summary>标题后是否加网站名称</summary>
        public bool IsAppendWebName { get; set; }

        /// <summary>各模块各类页面的SEO设置</summary>
        public List<SEOInfo> Items { get; set; } = new List<SEOInfo>();

        /// <summary>模块首页的SEO，未设置时返回null</summary>
        public SEOInfo GetIndexPageSEO(string module)
        {
            return Find("index", module);
        }

        /// <summary>列表页的SEO，未设置时返回null</summary>
        public SEOInfo GetListPageSEO(string module)
        {
            return Find("list", module);
        }

        /// <summary>详细页的SEO，未设置时返回null</summary>
        public SEOInfo GetInfoPageSEO(string module)
        {
            return Find("info", module);
        }

        private SEOInfo Find(string page, string module)
        {
            return Items.Find(i => string.Equals(i.Page, page, StringComparison.OrdinalIgnoreCase)
                && string.Equals(i.Module, module, StringComparison.OrdinalIgnoreCase));
        }
    }

    /// <summary>
    /// 一个页面的SEO设置，文字中的 {keyword} 由页面替换
    /// </summary>
    public class SEOInfo
    {
        /// <summary>模块（webindex、news、job、company、brand 或模块英文名）</summary>
        [XmlAttribute]
        public string Module { get; set; } = "";
        /// <summary>页面：index、list、info</summary>
        [XmlAttribute]
        public string Page { get; set; } = "";
        public string Title { get; set; } = "";
        public string Description { get; set; } = "";
        public string Keywords { get; set; } = "";
        /// <summary>是否允许搜索引擎收录</summary>
        public bool IsRobots { get; set; }
        /// <summary>是否附加信息的分类名</summary>
        public bool IsMatch { get; set; }
    }
}
