/*
 * Saves and loads per-module SEO settings (title, description, keywords, robots flag and
 * navigation text) through stored procedures in SqlHelper. Insert and Update send the same six
 * values, and Update also sends IS_ID to select the row. GetItem builds a WHERE string for a
 * generic select procedure over b_IndexSEO. It maps the first returned row into an IndexSEOInfo,
 * filling defaults for empty columns, and returns null when nothing matches.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DRALEVIA.Core.Data;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.SQLServer
{
    public class IndexSEO : IIndexSEO
    {
        public IndexSEO()
        {

        }

        /// <summary>
        /// 插入索引信息
        /// </summary>
        /// <param name="eis"></param>
        /// <returns></returns>
        public int Insert(IndexSEOInfo eis)
        {
            // Every field except IS_ID is sent, so the id of the new row is not set from here.
            SqlParameter[] parms ={
                                      new SqlParameter("@IS_Title",eis.IS_Title),
                                      new SqlParameter("@IS_DSP",eis.IS_DSP),
                                      new SqlParameter("@IS_KW",eis.IS_KW),
                                      new SqlParameter("@IS_Robots",eis.IS_Robots),
                                      new SqlParameter("@IS_Nav",eis.IS_Nav),
                                      new SqlParameter("@ModuleName",eis.ModuleName)
                                 };
            return SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_InsertIndexSEO", parms);
        }

        /// <summary>
        /// 更新索引信息
        /// </summary>
        /// <param name="eis"></param>
        /// <returns></returns>
        public int Update(IndexSEOInfo eis)
        {
            // IS_ID selects the row to change, and the other six values are written as given.
            SqlParameter[] parms ={
                                      new SqlParameter("@IS_ID",eis.IS_ID),
                                      new SqlParameter("@IS_Title",eis.IS_Title),
                                      new SqlParameter("@IS_DSP",eis.IS_DSP),
                                      new SqlParameter("@IS_KW",eis.IS_KW),
                                      new SqlParameter("@IS_Robots",eis.IS_Robots),
                                      new SqlParameter("@IS_Nav",eis.IS_Nav),
                                      new SqlParameter("@ModuleName",eis.ModuleName)
                                 };
            return SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_UpdateIndexSEO", parms);
        }

        /// <summary>
        /// 获取索引设置
        /// </summary>
        /// <param name="modultName"></param>
        /// <returns></returns>
        public IndexSEOInfo GetItem(string modultName)
        {
            IndexSEOInfo info = null;
            // The module name is embedded in the WHERE text with single quotes doubled, so a'b
            // becomes where ModuleName='a''b'. Because ToString is called on it, a null modultName
            // throws NullReferenceException before any query runs.
            SqlParameter[] parms ={ 
                                      new SqlParameter("@strWhere"," where ModuleName='"+ modultName.ToString().Replace("'", "''") +"'"),
                                      new SqlParameter("@strTableName","b_IndexSEO"),
                                      new SqlParameter("@strOrder","")
                                  };
            using (SqlDataReader dr = SqlHelper.ExecuteReader(CommandType.StoredProcedure, "XYP_SelectByWhere", parms))
            {
                // Only the first row is mapped; no row, or a null reader, yields null.
                if (dr != null && dr.Read())
                {
                    info = new IndexSEOInfo();
                    // A DBNull column converts to "", so a missing IS_ID becomes 0 instead of
                    // failing Convert.ToInt32.
                    if (dr["IS_ID"] != null && dr["IS_ID"].ToString() != "")
                        info.IS_ID = Convert.ToInt32(dr["IS_ID"].ToString());
                    else
                        info.IS_ID = 0;
                    info.IS_DSP = dr["IS_DSP"].ToString();
                    info.IS_KW = dr["IS_KW"].ToString();
                    info.IS_Nav = dr["IS_Nav"].ToString();
                    // IS_Robots is true only when the column text equals "true" in any letter
                    // case, which matches a bit column's "True". Empty or any other text gives
                    // false.
                    if (dr["IS_Robots"] != null && dr["IS_Robots"].ToString() != "")
                        if (dr["IS_Robots"].ToString().ToLower() == "true")
                            info.IS_Robots = true;
                        else
                            info.IS_Robots = false;
                    else
                        info.IS_Robots = false;
                    info.IS_Title = dr["IS_Title"].ToString();
                    // An empty ModuleName column falls back to the name that was searched for.
                    if (dr["ModuleName"] != null && dr["ModuleName"].ToString() != "")
                        info.ModuleName = dr["ModuleName"].ToString();
                    else
                        info.ModuleName = modultName;
                }
                else
                {
                    info = null;
                }
            }
            return info;
        }
    }
}
