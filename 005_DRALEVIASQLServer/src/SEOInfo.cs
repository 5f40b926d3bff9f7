/*
 * Reads and writes per-module SEO settings in the b_SEOInfo table. For list pages and for info
 * pages there is a title, a description (DSP) and keywords (KW), each paired with a boolean
 * IsMaching flag. Insert and Update pass the module name plus all twelve of these values to their
 * stored procedures, and Update adds SO_ID to pick the row. GetItem finds a row by module name
 * through the generic XYP_SelectByWhere procedure and rebuilds the object from its named columns.
 */
using System;
using DRALEVIA.Model;
using DRALEVIA.IDateAccess;
using DRALEVIA.Core.Data;
using System.Data.SqlClient;
using System.Data;


namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// SEO优化信息的数据访问类
    /// </summary>
    public class SEOInfo : ISEOInfo
    {
        #region ISEOInfo 成员

        ///<summary>
        ///添加SEO优化信息
        ///</summary>
        ///<param name="seii">SEO优化信息对象</param>
        ///<returns>影响行数</returns>
        public int Insert(SEOInfoInfo seii)
        {
            // The parameter names have to match those declared by XYP_InsertSEOInfo; no SO_ID is
            // taken from the object here.
            SqlParameter[] parameters = new SqlParameter[]
		    {
			    new SqlParameter("@ModuleName",seii.ModuleName),
			    new SqlParameter("@SO_ListTitle",seii.SO_ListTitle),
			    new SqlParameter("@SO_ListTitleIsMaching",seii.SO_ListTitleIsMaching),
			    new SqlParameter("@SO_ListDSP",seii.SO_ListDSP),
			    new SqlParameter("@SO_ListDSPIsMaching",seii.SO_ListDSPIsMaching),
			    new SqlParameter("@SO_ListKW",seii.SO_ListKW),
			    new SqlParameter("@SO_ListKWIsMaching",seii.SO_ListKWIsMaching),
			    new SqlParameter("@SO_InfoTitle",seii.SO_InfoTitle),
			    new SqlParameter("@SO_InfoTitleIsMaching",seii.SO_InfoTitleIsMaching),
			    new SqlParameter("@SO_InfoDSP",seii.SO_InfoDSP),
			    new SqlParameter("@SO_InfoDSPIsMaching",seii.SO_InfoDSPIsMaching),
			    new SqlParameter("@SO_InfoKW",seii.SO_InfoKW),
			    new SqlParameter("@SO_InfoKWIsMaching",seii.SO_InfoKWIsMaching)
		    };
            return SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_InsertSEOInfo", parameters);
        }

        ///<summary>
        ///更新SEO优化信息
        ///</summary>
        ///<param name="seii">SEO优化信息对象</param>
        ///<returns>影响行数</returns>
        public int Update(SEOInfoInfo seii)
        {
            // Same fields as Insert plus SO_ID, which identifies the row whose values are
            // replaced.
            SqlParameter[] parameters = new SqlParameter[]
		    {
			    new SqlParameter("@SO_ID",seii.SO_ID),
			    new SqlParameter("@ModuleName",seii.ModuleName),
			    new SqlParameter("@SO_ListTitle",seii.SO_ListTitle),
			    new SqlParameter("@SO_ListTitleIsMaching",seii.SO_ListTitleIsMaching),
			    new SqlParameter("@SO_ListDSP",seii.SO_ListDSP),
			    new SqlParameter("@SO_ListDSPIsMaching",seii.SO_ListDSPIsMaching),
			    new SqlParameter("@SO_ListKW",seii.SO_ListKW),
			    new SqlParameter("@SO_ListKWIsMaching",seii.SO_ListKWIsMaching),
			    new SqlParameter("@SO_InfoTitle",seii.SO_InfoTitle),
			    new SqlParameter("@SO_InfoTitleIsMaching",seii.SO_InfoTitleIsMaching),
			    new SqlParameter("@SO_InfoDSP",seii.SO_InfoDSP),
			    new SqlParameter("@SO_InfoDSPIsMaching",seii.SO_InfoDSPIsMaching),
			    new SqlParameter("@SO_InfoKW",seii.SO_InfoKW),
			    new SqlParameter("@SO_InfoKWIsMaching",seii.SO_InfoKWIsMaching)
		    };
            return SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_UpdateSEOInfo", parameters);
        }

        ///<summary>
        ///获取模块的SEO优化信息
        ///</summary>
        ///<param name="moduleName">模块名</param>
        ///<returns>SEO优化信息对象</returns>
        public SEOInfoInfo GetItem(string moduleName)
        {
            SEOInfoInfo seii = null;
            SqlParameter[] parameters = new SqlParameter[]
		    {
			    new SqlParameter("@strWhere"," where ModuleName = '" + moduleName.ToString().Replace("'", "''") + "'"),
			    new SqlParameter("@strTableName","b_SEOInfo"),
			    new SqlParameter("@strOrder","")
		    };
            // Only the first matching row is used; when nothing matches, the method returns null.
            using (SqlDataReader sdr = SqlHelper.ExecuteReader(CommandType.StoredProcedure, "XYP_SelectByWhere", parameters))
            {
                if (sdr.Read())
                {
                    // Columns are read by name, with SO_ID converted to a 32-bit int and each
                    // IsMaching column converted to bool.
                    seii = new SEOInfoInfo(
                        Convert.ToInt32(sdr["SO_ID"]),
                        sdr["ModuleName"].ToString(),
                        sdr["SO_ListTitle"].ToString(),
                        Convert.ToBoolean(sdr["SO_ListTitleIsMaching"]),
                        sdr["SO_ListDSP"].ToString(),
                        Convert.ToBoolean(sdr["SO_ListDSPIsMaching"]),
                        sdr["SO_ListKW"].ToString(),
                        Convert.ToBoolean(sdr["SO_ListKWIsMaching"]),
                        sdr["SO_InfoTitle"].ToString(),
                        Convert.ToBoolean(sdr["SO_InfoTitleIsMaching"]),
                        sdr["SO_InfoDSP"].ToString(),
                        Convert.ToBoolean(sdr["SO_InfoDSPIsMaching"]),
                        sdr["SO_InfoKW"].ToString(),
                        Convert.ToBoolean(sdr["SO_InfoKWIsMaching"])
                        );
                }
            }
            return seii;
        }

        #endregion
    }
}
