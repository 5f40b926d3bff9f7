/*
 * Parses strings with the current culture and never throws: null, empty, malformed or out-of-range
 * input (e.g. "40000" for GetInt16) gives 0 for the numeric types, false for GetBoolean, and
 * DateTime.Now for GetDateTime, so two failed date parses differ from each other.
 */
using System;

namespace DRALEVIA.Core
{
    /// <summary>
    /// 类型转换：转换失败时返回默认值，不抛出异常
    /// </summary>
    public static class MyConvert
    {
        public static long GetInt64(string s)
        {
            long value;
            return long.TryParse(s, out value) ? value : 0;
        }

        public static int GetInt32(string s)
        {
            int value;
            return int.TryParse(s, out value) ? value : 0;
        }

        public static short GetInt16(string s)
        {
            short value;
            return short.TryParse(s, out value) ? value : (short)0;
        }

        public static decimal GetDecimal(string s)
        {
            decimal value;
            return decimal.TryParse(s, out value) ? value : 0;
        }

        /// <summary>
        /// "1"/"True" 为真，其它为假
        /// </summary>
        public static bool GetBoolean(string s)
        {
            bool value;
            // bool.TryParse accepts "true" or "false" in any case and around whitespace, while "1"
            // must match exactly, so " 1" or "yes" give false.
            return s == "1" || (bool.TryParse(s, out value) && value);
        }

        public static DateTime GetDateTime(string s)
        {
            DateTime value;
            return DateTime.TryParse(s, out value) ? value : DateTime.Now;
        }
    }
}
