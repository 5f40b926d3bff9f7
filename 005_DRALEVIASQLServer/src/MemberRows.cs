/*
 * Wraps two generic stored procedures, one that selects rows and one that deletes them, each by
 * table name and condition text, and adds converters from DataRow cells to property types. The
 * data classes build their condition text from IdList or from numeric ids, then read results
 * through First and the converters. The converters map DBNull to an empty string, 0, false or
 * null.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DRALEVIA.Core.Data;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 会员数据类共用的读写：XYP_SelectByWhere 查询、usp_DeleteByWhere 删除，以及把列值读成属性所需的类型
    /// </summary>
    internal static class MemberRows
    {
        /// <summary>
        /// 读出表或视图中满足条件的行；where、order 含关键字（如 "where U_ID=1"、"order by At_Index"）
        /// </summary>
        public static DataTable Select(string table, string where, string order)
        {
            SqlParameter[] parms = {
                new SqlParameter("@strWhere", where),
                new SqlParameter("@strTableName", table),
                new SqlParameter("@strOrder", order)
            };
            return SqlHelper.GetDataTable("XYP_SelectByWhere", parms);
        }

        /// <summary>
        /// 满足条件的第一行，没有时为 null
        /// </summary>
        public static DataRow First(string table, string where)
        {
            // No ordering is passed, so "first" is whichever row the procedure returns first.
            DataTable dt = Select(table, where, "");
            return dt.Rows.Count > 0 ? dt.Rows[0] : null;
        }

        /// <summary>
        /// 删除满足条件的行，返回删除的行数，出错时返回 -2
        /// </summary>
        public static int Delete(string table, string where)
        {
            SqlParameter[] parms = {
                new SqlParameter("@strWhere", where),
                new SqlParameter("@strTableName", table)
            };
            return SqlHelper.DeleteByWhere("usp_DeleteByWhere", parms);
        }

        /// <summary>
        /// 逗号分隔的编号转为数字列表；不是数字的项舍去，全无时为 "0"
        /// </summary>
        public static string IdList(string ids)
        {
            System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
            // Null input counts as empty, and each item is trimmed and parsed again, so " 12, 0x,
            // 007" becomes "12,7".
            foreach (string part in (ids ?? "").Split(','))
            {
                long id;
                if (long.TryParse(part.Trim(), out id))
                    list.Add(id.ToString());
            }
            return list.Count > 0 ? string.Join(",", list.ToArray()) : "0";
        }

        public static string Str(DataRow row, string column)
        {
            // DBNull reads as an empty string; any other value uses ToString.
            return row[column] == DBNull.Value ? "" : row[column].ToString();
        }

        public static int Int(DataRow row, string column)
        {
            return row[column] == DBNull.Value ? 0 : Convert.ToInt32(row[column]);
        }

        public static long Long(DataRow row, string column)
        {
            return row[column] == DBNull.Value ? 0 : Convert.ToInt64(row[column]);
        }

        public static bool Bool(DataRow row, string column)
        {
            // DBNull reads as false; other values go through Convert.ToBoolean, where any non-zero
            // number is true.
            return row[column] != DBNull.Value && Convert.ToBoolean(row[column]);
        }

        public static bool? NullableBool(DataRow row, string column)
        {
            // Keeps NULL apart from false, which LeadRows.State needs to recognise the waiting
            // state.
            return row[column] == DBNull.Value ? (bool?)null : Convert.ToBoolean(row[column]);
        }
    }
}
