/*
 * Reads values of the current HTTP request through HttpContext.Current. A missing key becomes "",
 * and an unparsable number becomes the caller's default (or 0 for GetQueryInt64). GetString tries
 * the query string before the form, and the numeric getters are built on these string readers.
 */
using System.IO;
using System.Web;

namespace DRALEVIA.Core
{
    /// <summary>
    /// 请求参数读取：取不到的字符串返回""，数字取不到返回默认值
    /// </summary>
    public static class XYRequest
    {
        private static HttpRequest Request
        {
            get { return HttpContext.Current.Request; }
        }

        /// <summary>
        /// 表单值
        /// </summary>
        public static string GetFormString(string name)
        {
            return Request.Form[name] ?? "";
        }

        /// <summary>
        /// 地址栏参数值
        /// </summary>
        public static string GetQueryString(string name)
        {
            return Request.QueryString[name] ?? "";
        }

        /// <summary>
        /// 地址栏或表单的值（先地址栏）
        /// </summary>
        public static string GetString(string name)
        {
            string value = GetQueryString(name);
            // An empty query value counts as missing, so in that case the form value is used.
            return value != "" ? value : GetFormString(name);
        }

        /// <summary>
        /// 地址栏或表单的整数值，不是整数时返回默认值
        /// </summary>
        public static int GetInt(string name, int defaultValue)
        {
            int value;
            // int.TryParse uses the current culture and allows a sign and surrounding whitespace;
            // input such as "12.0", "1e3" or a value beyond int's range gives defaultValue.
            return int.TryParse(GetString(name), out value) ? value : defaultValue;
        }

        /// <summary>
        /// 地址栏的整数值，不是整数时返回默认值
        /// </summary>
        public static int GetQueryInt(string name, int defaultValue)
        {
            int value;
            return int.TryParse(GetQueryString(name), out value) ? value : defaultValue;
        }

        /// <summary>
        /// 表单的整数值，不是整数时返回默认值
        /// </summary>
        public static int GetFormInt(string name, int defaultValue)
        {
            int value;
            return int.TryParse(GetFormString(name), out value) ? value : defaultValue;
        }

        /// <summary>
        /// 地址栏的长整数值，不是整数时返回0
        /// </summary>
        public static long GetQueryInt64(string name)
        {
            return MyConvert.GetInt64(GetQueryString(name));
        }

        /// <summary>
        /// 当前页的文件名，如 index.aspx
        /// </summary>
        public static string GetPageName()
        {
            // Request.Path excludes the query string, so "/news/index.aspx?id=1" gives
            // "index.aspx".
            return Path.GetFileName(Request.Path);
        }

        /// <summary>
        /// 当前请求的完整地址
        /// </summary>
        public static string GetUrl()
        {
            return Request.Url.ToString();
        }

        /// <summary>
        /// 是否为POST提交
        /// </summary>
        public static bool IsPost()
        {
            return Request.HttpMethod == "POST";
        }
    }
}
