/*
 * Front-end page settings. Only DateType is read from templateconfig.config itself. The other
 * properties read the current WebInfo and Template instances each time they are accessed, so they
 * follow changes to those files.
 */
namespace DRALEVIA.Configuration
{
    /// <summary>
    /// 前台页面设置：config/templateconfig.config（页面基类的 config）；
    /// 地址、后缀、伪静态、域名、名称取自网站配置，模板目录取自模板配置
    /// </summary>
    public class TemplateConfig : ConfigFile<TemplateConfig>
    {
        /// <summary>信息有效期按天数计算</summary>
        public bool DateType { get; set; }

        /// <summary>网站地址，以"/"结尾</summary>
        public string WebURL
        {
            get { return WebInfo.Instance.WebDomain; }
        }

        /// <summary>
        /// Lower-case alias of WebURL. Properties without a setter, like this one, are skipped by
        /// XmlSerializer, so they are never read from the file.
        /// </summary>
        public string weburl
        {
            get { return WebURL; }
        }

        /// <summary>动态页后缀</summary>
        public string Suffix
        {
            get { return WebInfo.Instance.WebSuffix; }
        }

        /// <summary>
        /// Lower-case alias of Suffix.
        /// </summary>
        public string suffix
        {
            get { return Suffix; }
        }

        public bool BogusStatic
        {
            get { return WebInfo.Instance.IsBogusStatic; }
        }

        public bool IsDomain
        {
            get { return WebInfo.Instance.IsDomain; }
        }

        public string WebName
        {
            get { return WebInfo.Instance.WebName; }
        }

        /// <summary>模板目录名（templates 下）</summary>
        public string TemplatePath
        {
            // Reads Template.Instance, so it follows template.config rather than this class's own
            // file.
            get { return Template.Instance.Path; }
        }
    }
}
