/*
 * Maintains topic categories in the XY_TopicClass table by building SQL text and running it
 * through SqlHelper. Insert and Update wrap their statement in an if not exists check, which skips
 * the write when another row already holds the name. Both double single quotes in the name before
 * embedding it. Delete relies on ToIdList to turn the ID list into numbers, and GetDataTable
 * appends caller-supplied filter and ordering text unchanged.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DRALEVIA.Core.Data;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 专题分类的数据访问类
    /// </summary>
    public class TopicClass : ITopicClass
    {
        #region ITopicClass 成员

        ///<summary>
        ///添加专题分类
        ///</summary>
        ///<param name="info">专题分类对象</param>
        ///<returns>影响行数</returns>
        public int Insert(TopicClassInfo info)
        {
            // A null name becomes empty and each ' becomes '', e.g. Tom's is embedded as Tom''s.
            string name = (info.Name ?? "").Replace("'", "''");
            // If the name already exists, the insert is skipped and no duplicate row is added.
            string sql = "if not exists(select Name from XY_TopicClass where Name = '" + name + "') begin ";
            sql += " insert into XY_TopicClass(Name) values ('" + name + "') ";
            sql += " end ";
            return SqlHelper.ExecuteNonQuery(sql);
        }

        ///<summary>
        ///更新专题分类
        ///</summary>
        ///<param name="info">专题分类对象</param>
        ///<returns>影响行数</returns>
        public int Update(TopicClassInfo info)
        {
            string name = (info.Name ?? "").Replace("'", "''");
            // ID <> info.ID leaves out the row being renamed, so saving a category under its own
            // current name still updates it; a name held by any other row blocks the update.
            string sql = "if not exists(select Name from XY_TopicClass where Name = '" + name + "' and ID <> " + info.ID + " ) begin ";
            sql += " update XY_TopicClass set Name = '" + name + "' where ID = " + info.ID;
            sql += " end ";
            return SqlHelper.ExecuteNonQuery(sql);
        }

        ///<summary>
        ///删除专题分类
        ///</summary>
        ///<param name="ids">ID列表，以逗号隔开</param>
        ///<returns>影响行数</returns>
        public int Delete(string ids)
        {
            // ToIdList throws on an empty or non-numeric list before the delete is sent.
            string sql = " delete from XY_TopicClass where ID in (" + ToIdList(ids) + ") ";
            return SqlHelper.ExecuteNonQuery(sql);
        }

        ///<summary>
        ///将逗号隔开的ID列表转换为数字列表
        ///</summary>
        private static string ToIdList(string ids)
        {
            // Trims and parses each piece as a long, e.g. "2 ,5" gives "2,5"; null or empty input
            // throws FormatException.
            string[] parts = (ids ?? "").Split(',');
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = long.Parse(parts[i].Trim()).ToString();
            }
            return string.Join(",", parts);
        }

        ///<summary>
        ///按ID获取专题分类对象
        ///</summary>
        ///<param name="id">ID</param>
        ///<returns>专题分类对象</returns>
        public TopicClassInfo GetItem(short id)
        {
            string sql = " select ID,Name from XY_TopicClass where ID = " + id.ToString();
            TopicClassInfo info = null;
            using (SqlDataReader sdr = SqlHelper.ExecuteReader(sql))
            {
                if (sdr.Read())
                {
                    info = new TopicClassInfo();
                    // The ID is converted through its string form to a short, which matches the
                    // short id parameter.
                    info.ID = Convert.ToInt16(sdr["ID"].ToString());
                    info.Name = sdr["Name"].ToString();
                }
            }
            // Null when no category has the ID.
            return info;
        }

        ///<summary>
        ///获取专题分类DataTable
        ///</summary>
        ///<param name="strWhere">查询条件</param>
        ///<param name="strOrderBy">排序</param>
        ///<returns>DataTable</returns>
        public DataTable GetDataTable(string strWhere, string strOrderBy)
        {
            // Filter and order text are appended verbatim, so each must carry its own keyword,
            // e.g. strWhere "where ID > 3" and strOrderBy "order by ID"; with both empty, every
            // row comes back in no set order.
            string sql = " select ID,Name from XY_TopicClass " + strWhere + " " + strOrderBy;
            return SqlHelper.ExecuteTable(sql);
        }

        #endregion
    }
}
