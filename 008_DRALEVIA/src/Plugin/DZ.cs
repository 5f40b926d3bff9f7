/*
 * Forum integration. Config reads config/config.config through ConfigFile, where the file name
 * comes from the lowercased class name. Command gives the member key the forum's logout address
 * needs, taken from the U_Name cookie, and posts password changes to the forum. A forum that
 * cannot be reached does not undo the site's own password change.
 */
using System.Collections.Specialized;
using System.Net;
using System.Web;
using DRALEVIA.Configuration;

namespace DRALEVIA.Plugin.DZ
{
    /// <summary>
    /// 论坛整合设置：config/config.config
    /// </summary>
    public class Config : ConfigFile<Config>
    {
        /// <summary>是否整合论坛</summary>
        public bool IsEnabled { get; set; }
        /// <summary>论坛编号</summary>
        public string ID { get; set; } = "";
        /// <summary>论坛 Cookie 的域</summary>
        public string Domain { get; set; } = "";
        /// <summary>论坛数据库的连接字符串</summary>
        public string ConnectionString { get; set; } = "";
        /// <summary>论坛密码的密钥</summary>
        public string PasswordKey { get; set; } = "";
        /// <summary>论坛地址，不以"/"结尾</summary>
        public string BBSURL { get; set; } = "";
    }

    /// <summary>
    /// 论坛整合的操作
    /// </summary>
    public static class Command
    {
        /// <summary>
        /// 会员退出时论坛退出地址（logout.aspx?userKey=）所带的会员标识：会员的登录名
        /// </summary>
        public static string LoginOut()
        {
            // URL-encoded so the name can be appended as a query value; a space becomes + and
            // non-ASCII characters become %XX bytes.
            return HttpUtility.UrlEncode(DRALEVIA.Core.Utils.GetCookie("U_Name"));
        }

        /// <summary>
        /// 会员改了密码后同步论坛的密码：向论坛的 modifypwd.aspx 提交会员名、原密码与新密码；
        /// 论坛不可达时返回 false，本站的修改照常有效
        /// </summary>
        public static bool ModifyPwd(string userName, string oldPassword, string newPassword)
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    // BBSURL has no trailing slash, so the page name is joined with a leading "/".
                    // UploadValues sends a form-encoded POST, and the response body is ignored.
                    client.UploadValues(Config.Instance.BBSURL + "/modifypwd.aspx", new NameValueCollection
                    {
                        { "userKey", userName }, { "oldpassword", oldPassword }, { "newpassword", newPassword }
                    });
                }
                return true;
            }
            catch (WebException)
            {
                // Only WebException is caught, covering a forum that cannot be reached or an error
                // status. A missing or unreadable config file still throws out of Config.Instance.
                return false;
            }
        }
    }
}
