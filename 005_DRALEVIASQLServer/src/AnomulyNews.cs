/*
 * Maps anomaly-news records between AnomulyNewsInfo objects and the n_AnomulyNewsInfo table
 * through SqlHelper. Inserts, updates and the recommend flag go to their own stored procedures
 * with typed parameters. Single-row reads, lists and deletes instead send a hand-built WHERE
 * clause plus the table name to the generic XYP_SelectByWhere and usp_DeleteByWhere procedures.
 * Delete first passes its ID list through ToIdList so that only numbers reach that clause. The
 * class holds no fields, so every call stands alone.
 */
using System;
using System.Data.SqlClient;
using DRALEVIA.Model;
using DRALEVIA.IDateAccess;
using DRALEVIA.Core.Data;
using System.Data;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 异常新闻数据访问类
    /// </summary>
    public class AnomulyNews : IAnomulyNews
    {
        #region IAnomulyNews 成员

        /// <summary>
        /// 添加异常新闻
        /// </summary>
        /// <param name="ai">AnomulyNewsInfo对象</param>
        /// <returns>添加后影响的行数</returns>
        public int Insert(AnomulyNewsInfo ai)
        {
            // Only title, link and recommend flag are sent; no ID or add time is passed in from
            // the object.
            SqlParameter[] parameters = new SqlParameter[]
		    {
			    new SqlParameter("@AI_Title",ai.AI_Title),
			    new SqlParameter("@AI_Link",ai.AI_Link),
			    new SqlParameter("@AI_IsCommend",ai.AI_IsCommend)
		    };
            int result = SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_InsertAnomalyNews", parameters);
            return result;
        }
        /// <summary>
        /// 更新异常对象
        /// </summary>
        /// <param name="ai">AnomulyNewsInfo对象</param>
        /// <returns>更新后影响的行数</returns>
        public int Update(AnomulyNewsInfo ai)
        {
            // AI_ID picks the row to change; the add time is not sent, so Update has no way to
            // change it.
            SqlParameter[] parameters = new SqlParameter[]
		    {
			    new SqlParameter("@AI_ID",ai.AI_ID),
			    new SqlParameter("@AI_Title",ai.AI_Title),
			    new SqlParameter("@AI_Link",ai.AI_Link),
			    new SqlParameter("@AI_IsCommend",ai.AI_IsCommend)
		    };
            return SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_UpdateAnomalyNews", parameters);
        }
        /// <summary>
        /// 将逗号分隔的ID列表转换为数字列表
        /// </summary>
        private static string ToIdList(string ids)
        {
            // Each comma-separated piece is trimmed, parsed as a long and printed back, e.g. " 3,
            // 07 ,12" becomes "3,7,12". Null or empty input gives one empty piece, so long.Parse
            // throws FormatException, as it does for any non-numeric piece; values outside the
            // long range throw OverflowException.
            string[] parts = (ids ?? "").Split(',');
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = long.Parse(parts[i].Trim()).ToString();
            }
            return string.Join(",", parts);
        }
        /// <summary>
        /// 根据ID删除异常文章
        /// </summary>
        /// <param name="aiids">ID列表，逗号分隔</param>
        /// <returns>影响行数</returns>
        public int Delete(string aiids)
        {
            // Must run before the text goes into the IN clause, because the rebuilt list holds
            // only digits and commas.
            aiids = ToIdList(aiids);
            SqlParameter[] parameters = new SqlParameter[]
		    {
			    new SqlParameter("@strWhere","where AI_ID in (" + aiids + ")"),
			    new SqlParameter("@strTableName","n_AnomulyNewsInfo")
		    };
            return SqlHelper.DeleteByWhere("usp_DeleteByWhere", parameters);
        }
        /// <summary>
        /// 根据ID获取异常文章的对象
        /// </summary>
        /// <param name="aiid">ID</param>
        /// <returns>AnomulyNewsInfo对象</returns>
        public AnomulyNewsInfo GetItem(long aiid)
        {
            AnomulyNewsInfo ai = null;
            SqlParameter[] parameters = new SqlParameter[]
		    {
			    new SqlParameter("@strWhere","where AI_ID=" + aiid.ToString()),
			    new SqlParameter("@strTableName","n_AnomulyNewsInfo"),
			    new SqlParameter("@strOrder","")
		    };
            // Only the first row is read, and the reader is disposed when the using block ends; ai
            // stays null when no row has that ID.
            using (SqlDataReader sdr = SqlHelper.ExecuteReader(CommandType.StoredProcedure, "XYP_SelectByWhere", parameters))
            {
                if (sdr.Read())
                {
                    // Columns are read by name, so their position in the table does not matter.
                    ai = new AnomulyNewsInfo(
                        Convert.ToInt64(sdr["AI_ID"]),
                        sdr["AI_Title"].ToString(),
                        sdr["AI_Link"].ToString(),
                        Convert.ToDateTime(sdr["AI_AddTime"]),
                        Convert.ToBoolean(sdr["AI_IsCommend"])
                        );
                }
            }
            return ai;
        }
        /// <summary>
        /// 异常文章DataTable数据集合
        /// </summary>
        /// <param name="strWhere">Where条件</param>
        /// <param name="Order">排序</param>
        /// <returns>DataTable数据集对象</returns>
        public DataTable GetDataTable(string strWhere, string Order)
        {
            // strWhere and Order are handed over exactly as given, so callers write the full
            // clause text themselves, including a leading where; an empty Order is also what
            // GetItem sends.
            SqlParameter[] parameters = new SqlParameter[]
		    {
			    new SqlParameter("@strWhere",strWhere),
			    new SqlParameter("@strTableName","n_AnomulyNewsInfo"),
			    new SqlParameter("@strOrder",Order)
		    };
            return DRALEVIA.Core.Data.SqlHelper.GetDataTable("XYP_SelectByWhere", parameters);
        }
        /// <summary>
        /// 设置推荐
        /// </summary>
        /// <param name="aiid">文章ID</param>
        /// <param name="IsCommend">是否推荐</param>
        /// <returns>返回影响行数</returns>
        public int SetIsCommend(long aiid,bool IsCommend)
        {
            SqlParameter[] parameters = new SqlParameter[]
		    {
			    new SqlParameter("@AI_ID",aiid),
			    new SqlParameter("@AI_IsCommend",IsCommend)
		    };
            // Only ID and recommend flag are sent, so title and link stay as stored.
            return DRALEVIA.Core.Data.SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_UpdateAnomulyNewsForCommend", parameters);
        }
        #endregion
    }
}
