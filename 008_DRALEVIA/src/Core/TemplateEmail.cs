/*
 * Fills an HTML e-mail template read from a file under the application's base directory.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace DRALEVIA.Core
{
    /// <summary>
    /// 邮件模板
    /// </summary>
    public static class TemplateEmail
    {
        /// <summary>
        /// 读取站点下的邮件模板 path（如 /templateEmail/Register.htm），把 placeholders[i] 换成 values[i]，未给值的 {$名称$} 去掉；
        /// 模板不存在时返回"-1"
        /// </summary>
        public static string GetContent(string[] values, string[] placeholders, string path)
        {
            // The leading slash is trimmed because Path.Combine discards the base directory when
            // its second argument is rooted.
            string file = Path.Combine(WebRoot.Path, path.TrimStart('/', '\\'));
            if (!File.Exists(file))
                return "-1";
            StringBuilder content = new StringBuilder(File.ReadAllText(file, Encoding.UTF8));
            // values needs at least as many entries as placeholders, or IndexOutOfRangeException
            // is thrown. Replacements run in order, so text inserted by one value is subject to
            // later placeholders.
            for (int i = 0; i < placeholders.Length; i++)
                content.Replace(placeholders[i], values[i]);
            // Removes every {$Word$} left over, including any that a value inserted.
            return Regex.Replace(content.ToString(), @"\{\$\w+\$\}", "");
        }
    }
}
