/*
 * Static helpers for ASP.NET pages plus plain string, formatting and format-check routines. The
 * cookie and session methods work on HttpContext.Current, so they need a live request. Cookies are
 * URL-encoded on write and decoded on read, and use path "/" so that one value is shared across
 * the whole site; ClearCookie overwrites a cookie with an expiry in the past so the browser
 * deletes it.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace DRALEVIA.Core
{
    /// <summary>
    /// 常用方法：Cookie、Session、脚本编码、HTML过滤、标签参数、格式检查
    /// </summary>
    public static class Utils
    {
        #region Cookie / Session
        /// <summary>
        /// 读取Cookie，不存在时返回""
        /// </summary>
        public static string GetCookie(string name)
        {
            HttpCookie cookie = HttpContext.Current.Request.Cookies[name];
            // Decoding undoes the UrlEncode applied by WriteCookie.
            return cookie == null ? "" : HttpUtility.UrlDecode(cookie.Value ?? "");
        }

        /// <summary>
        /// 写入（覆盖）Cookie
        /// </summary>
        public static void WriteCookie(string name, string value)
        {
            HttpCookie cookie = new HttpCookie(name, HttpUtility.UrlEncode(value));
            cookie.Path = "/";
            // Set replaces a cookie of the same name already queued in this response rather than
            // adding a second one.
            HttpContext.Current.Response.Cookies.Set(cookie);
        }

        /// <summary>
        /// 清除Cookie
        /// </summary>
        public static void ClearCookie(string name)
        {
            HttpCookie cookie = new HttpCookie(name, "");
            cookie.Path = "/";
            // The path must match the "/" used by WriteCookie, or a different cookie would be
            // expired.
            cookie.Expires = DateTime.Now.AddYears(-1);
            HttpContext.Current.Response.Cookies.Set(cookie);
        }

        /// <summary>
        /// 读取Session，不存在时返回""
        /// </summary>
        public static string GetSession(string name)
        {
            // Session is null on pages with session state disabled; that case gives "" as well.
            object value = HttpContext.Current.Session == null ? null : HttpContext.Current.Session[name];
            return value == null ? "" : value.ToString();
        }

        public static void ClearSession(string name)
        {
            // Unlike GetSession, this requires session state to be enabled for the page.
            HttpContext.Current.Session.Remove(name);
        }
        #endregion

        #region 编码
        /// <summary>
        /// 与JavaScript的escape()相同的编码
        /// </summary>
        public static string JSEscape(string s)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in s ?? "")
            {
                // Leaves the same characters alone as JavaScript escape(): ASCII letters, digits
                // and @*_+-./. Other characters below 256 become %XX and the rest become %uXXXX,
                // e.g. "a b中" → "a%20b%u4E2D".
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || "@*_+-./".IndexOf(c) >= 0)
                    sb.Append(c);
                else if (c < 256)
                    sb.Append('%').Append(((int)c).ToString("X2"));
                else
                    sb.Append("%u").Append(((int)c).ToString("X4"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// 与JavaScript的unescape()相同的解码
        /// </summary>
        public static string JSunescape(string s)
        {
            // The %uXXXX alternative is tried first so "%u4E2D" is read as one character.
            // Malformed sequences such as "%G1" are left as they are.
            return Regex.Replace(s ?? "", "%u([0-9A-Fa-f]{4})|%([0-9A-Fa-f]{2})",
                m => ((char)Convert.ToInt32(m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value, 16)).ToString());
        }

        /// <summary>
        /// 编码地址中的空格与非ASCII字符，保留地址结构与分页占位符{p}
        /// </summary>
        public static string UrlEncode(string s)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in s ?? "")
            {
                // Printable ASCII except space is kept, so ?, &, /, {p} and existing %XX pass
                // through unchanged. Space, control characters, DEL and non-ASCII become UTF-8
                // percent-escapes, e.g. "a b" → "a%20b" and "é" → "%C3%A9".
                if (c > ' ' && c < 127)
                    sb.Append(c);
                else
                    foreach (byte b in Encoding.UTF8.GetBytes(c.ToString()))
                        sb.Append('%').Append(b.ToString("X2"));
            }
            return sb.ToString();
        }
        #endregion

        #region 文本
        /// <summary>
        /// 去除编辑器内容中的脚本、框架与事件属性
        /// </summary>
        public static string RemoveHTMLForEditor(string s)
        {
            if (string.IsNullOrEmpty(s))
                return "";
            // Runs in four passes: whole elements with their content (up to the matching closing
            // tag, or to the end of the text if none follows); then stray opening or closing tags
            // of these and of frameset/meta/link/base; then on… event attributes, quoted or not;
            // then javascript: and vbscript: prefixes.
            s = Regex.Replace(s, @"<(script|style|iframe|frame|object|embed|applet)[\s\S]*?(</\1\s*>|$)", "", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"</?(script|style|iframe|frame|frameset|object|embed|applet|meta|link|base)\b[^>]*>", "", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"\son\w+\s*=\s*(""[^""]*""|'[^']*'|[^\s>]*)", "", RegexOptions.IgnoreCase);
            return Regex.Replace(s, @"(javascript|vbscript)\s*:", "", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// 编号列表前后加逗号："1,2" → ",1,2,"
        /// </summary>
        public static string AppendComma(string s)
        {
            // Input made only of commas or spaces gives "", e.g. ",," → "".
            s = RemoveComma(s);
            return s == "" ? "" : "," + s + ",";
        }

        /// <summary>
        /// 去掉编号列表前后的逗号：",1,2," → "1,2"
        /// </summary>
        public static string RemoveComma(string s)
        {
            // Trim(',') strips every leading and trailing comma, e.g. " ,,1,2, " → "1,2"; null
            // gives "".
            return (s ?? "").Trim().Trim(',');
        }

        /// <summary>
        /// 标签的一个参数："┆名称$值"
        /// </summary>
        public static string LableSet(string name, string value)
        {
            // E.g. LableSet("num", "10") → "┆num$10".
            return "┆" + name + "$" + value;
        }

        /// <summary>
        /// 截取前length个字符，超出部分以"..."表示
        /// </summary>
        public static string IsLength(int length, string s)
        {
            s = s ?? "";
            // length counts UTF-16 chars and "..." is added on top, so the result can be length+3
            // characters long. A negative length reaches Substring and throws
            // ArgumentOutOfRangeException.
            return s.Length <= length ? s : s.Substring(0, length) + "...";
        }

        /// <summary>
        /// 当前时间，格式 yyyy-MM-dd HH:mm:ss
        /// </summary>
        public static string GetDateTime()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 金额保留两位小数
        /// </summary>
        public static string GetMoney(string s)
        {
            // Unparsable input gives "0.00". The input is parsed with the current culture but
            // written with a dot. Decimal formatting rounds midpoints away from zero, so "2.345" →
            // "2.35".
            return MyConvert.GetDecimal(s).ToString("0.00", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 从开始日期到结束日期是第几年（不足一年为第1年）
        /// </summary>
        public static string GetYear(DateTime from, DateTime to)
        {
            // Subtracting the years gives the raw difference; it is then reduced by one if the
            // anniversary in the to year has not yet been reached.
            int years = to.Year - from.Year;
            if (to < from.AddYears(years))
                years--;
            // E.g. from 1 March to 28 February two years later: years starts at 2, the anniversary
            // has not been reached, so it becomes 1 and the result is "2". A to before from is
            // clamped, giving "1".
            return (Math.Max(years, 0) + 1).ToString();
        }
        #endregion

        #region 检查
        public static bool IsNumber(string s)
        {
            // In .NET, \d matches any Unicode decimal digit, not only 0–9. Empty or null input
            // gives false.
            return Regex.IsMatch(s ?? "", @"^\d+$");
        }

        public static bool IsFloat(string s)
        {
            // Allows no exponent and no bare dot: "1." and ".5" give false, while "-3.25" gives
            // true.
            return Regex.IsMatch(s ?? "", @"^[+-]?\d+(\.\d+)?$");
        }

        /// <summary>
        /// 是否含有汉字
        /// </summary>
        public static bool IsIncludeChineseCode(string s)
        {
            // Covers only U+4E00–U+9FA5, so ideographs outside that range don't count.
            return Regex.IsMatch(s ?? "", "[\u4e00-\u9fa5]");
        }

        public static bool FileExists(string path)
        {
            return File.Exists(path);
        }
        #endregion
    }
}
