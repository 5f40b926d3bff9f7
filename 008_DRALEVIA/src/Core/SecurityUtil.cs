/*
 * Hashes text with key appended as UTF-8 bytes through MD5 and returns 32 lowercase hex digits;
 * the same pair always yields the same string, e.g. for comparing a stored hash with a recomputed
 * one.
 */
using System.Security.Cryptography;
using System.Text;

namespace DRALEVIA.Core
{
    /// <summary>
    /// 加密方法
    /// </summary>
    public static class SecurityUtil
    {
        /// <summary>
        /// 加密钥的MD5：text+key 的UTF-8字节的MD5，32位小写十六进制
        /// </summary>
        public static string MD5(string text, string key)
        {
            using (MD5 md5 = System.Security.Cryptography.MD5.Create())
            {
                StringBuilder sb = new StringBuilder();
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(text + key)))
                    sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }
    }
}
