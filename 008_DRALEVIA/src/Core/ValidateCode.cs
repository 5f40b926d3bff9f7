/*
 * Builds 4-character codes from 32 symbols, which gives 1,048,576 combinations. The one shared
 * Random is locked because Random is not thread-safe and requests can call this concurrently.
 */
using System;
using System.Text;

namespace DRALEVIA.Core
{
    /// <summary>
    /// 验证码
    /// </summary>
    public static class ValidateCode
    {
        private const string Chars = "23456789ABCDEFGHJKLMNPQRSTUVWXYZ";
        private static readonly Random random = new Random();

        /// <summary>
        /// 4位随机验证码（不含易混的0、O、1、I）
        /// </summary>
        public static string Generate()
        {
            StringBuilder sb = new StringBuilder();
            lock (random)
                for (int i = 0; i < 4; i++)
                    sb.Append(Chars[random.Next(Chars.Length)]);
            return sb.ToString();
        }
    }
}
