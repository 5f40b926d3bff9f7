/*
 * Builds SQL text for counting, paging, reading and updating rows by joining the table, column,
 * where and order strings as given, with callers writing the where and order by keywords
 * themselves, and runs that text through SqlHelper. CreateHTMLPage downloads a page over HTTP and
 * writes it to disk as a static file, and DeleteByFile removes such a file.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using DRALEVIA.Core.Data;

namespace DRALEVIA.Core
{
    /// <summary>
    /// 通用数据方法（条件带 where、排序带 order by 关键字）与静态页生成
    /// </summary>
    public static class Function
    {
        /// <summary>
        /// 模板标签前缀，标签写作 {XY_名称}
        /// </summary>
        public const string LabelPrefix = "XY_";

        /// <summary>
        /// 记录数：select count(key) from table where...
        /// </summary>
        public static int GetRows(string table, string key, string where)
        {
            // A count query always returns one row, so Rows[0][0] exists. count(key) skips rows
            // where key is NULL. An empty where counts the whole table, e.g. GetRows("News", "id",
            // "") runs "select count(id) from News ".
            return Convert.ToInt32(SqlHelper.ExecuteTable("select count(" + key + ") from " + table + " " + where).Rows[0][0]);
        }

        /// <summary>
        /// 第pageIndex页（从1开始）的记录；order为空时按 key 倒序，key 同时保证分页顺序唯一
        /// </summary>
        public static DataTable GetPages(int pageSize, int pageIndex, string where, string order, string table, string columns, string key)
        {
            key = key.Trim();
            // Adding key to a custom order makes the order total, so pages don't repeat or skip
            // rows that tie. The word-boundary test keeps key from being added twice, e.g. order "
            // order by addtime" with key "id" becomes " order by addtime,id" (ascending on id).
            if (order.Trim() == "")
                order = " order by " + key + " desc";
            else if (!Regex.IsMatch(order, @"\b" + Regex.Escape(key) + @"\b", RegexOptions.IgnoreCase))
                order += "," + key;
            // A pageIndex below 1 is treated as 1. With pageSize 10 and pageIndex 3 the tail reads
            // "offset 20 rows fetch next 10 rows only". OFFSET needs an ORDER BY, which the lines
            // above always supply.
            return SqlHelper.ExecuteTable("select " + columns + " from " + table + " " + where + " " + order
                + " offset " + (Math.Max(pageIndex, 1) - 1) * pageSize + " rows fetch next " + pageSize + " rows only");
        }

        /// <summary>
        /// select * from table where... order by...
        /// </summary>
        public static DataTable GetDataTable(string where, string order, string table)
        {
            return SqlHelper.ExecuteTable("select * from " + table + " " + where + " " + order);
        }

        /// <summary>
        /// 暂停/启用信息：update table set ... where...，返回影响行数
        /// </summary>
        public static int UpdateSD_Pause(string table, string where, string set)
        {
            return SqlHelper.ExecuteNonQuery("update " + table + " set " + set + " " + where);
        }

        /// <summary>
        /// 刷新信息：update table set ... where...，返回影响行数
        /// </summary>
        public static int UpdateSD_refurbish(string table, string where, string set)
        {
            // Runs exactly the same update as UpdateSD_Pause.
            return UpdateSD_Pause(table, where, set);
        }

        /// <summary>
        /// 更新一列：update table set column=value where...，返回影响行数
        /// </summary>
        public static int UpdateColumuByWhere(string column, string value, string where, string table)
        {
            // Only the value travels as a parameter; the column, table and where are spliced into
            // the text. A string parameter is sent as nvarchar, and SQL Server converts it to the
            // column's type.
            return SqlHelper.ExecuteNonQuery(CommandType.Text, "update " + table + " set " + column + "=@value " + where, new SqlParameter("@value", value));
        }

        /// <summary>
        /// 取动态页 url 的内容，保存为 root/folder/fileName；成功返回true
        /// </summary>
        public static bool CreateHTMLPage(string folder, string root, string url, string fileName)
        {
            try
            {
                string dir = Path.Combine(root, folder);
                Directory.CreateDirectory(dir);
                using (WebClient client = new WebClient())
                {
                    client.Encoding = Encoding.UTF8;
                    // An existing file is overwritten. Encoding.UTF8 makes File.WriteAllText start
                    // the file with a byte-order mark.
                    File.WriteAllText(Path.Combine(dir, fileName), client.DownloadString(url), Encoding.UTF8);
                }
                return true;
            }
            catch (Exception)
            {
                // Any failure gives false, whether from the path, the network or an HTTP error
                // status; the directory may already have been created by then.
                return false;
            }
        }

        /// <summary>
        /// 删除文件（存在时）
        /// </summary>
        public static void DeleteByFile(string path)
        {
            if (File.Exists(path))
                File.Delete(path);
        }
    }
}
