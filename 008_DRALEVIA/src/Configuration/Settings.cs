/*
 * Groups several small configuration classes. ConfigFile binds each one to a file named after the
 * class, for example Security to security.config and SystemManagement to systemmanagement.config.
 */
namespace DRALEVIA.Configuration
{
    /// <summary>
    /// 安全设置：config/security.config
    /// </summary>
    public class Security : ConfigFile<Security>
    {
        /// <summary>密码MD5的密钥</summary>
        public string Md5value { get; set; } = "";
        /// <summary>授权文件的解密密钥（24位）</summary>
        public string PasswordKey { get; set; } = "";
    }

    /// <summary>
    /// 免费代码设置：config/freecode.config
    /// </summary>
    public class FreeCode : ConfigFile<FreeCode>
    {
        /// <summary>即时通讯</summary>
        public FreeCodeItem IM { get; set; } = new FreeCodeItem();
    }

    /// <summary>
    /// 一项免费代码
    /// </summary>
    public class FreeCodeItem
    {
        /// <summary>
        /// Defaults to false when the file leaves it out.
        /// </summary>
        public bool IsEnabled { get; set; }
        public string Name { get; set; } = "";
    }

    /// <summary>
    /// 后台管理设置：config/systemmanagement.config
    /// </summary>
    public class SystemManagement : ConfigFile<SystemManagement>
    {
        /// <summary>列表每页条数</summary>
        public int PageSize { get; set; }
    }

    /// <summary>
    /// 模板设置：config/template.config
    /// </summary>
    public class Template : ConfigFile<Template>
    {
        /// <summary>当前模板目录名（templates 下）</summary>
        public string Path { get; set; } = "";
    }
}
