/*
 * Stores platform system messages in the u_sysmessage table. Insert and Update go through their
 * own stored procedures with typed parameters. Listing, deleting and single-row lookup hand a
 * WHERE clause and the table name to the generic XYP_SelectByWhere and usp_DeleteByWhere
 * procedures through SqlHelper. Delete cleans its ID list with ToIdList before building the
 * clause, and GetItem returns an empty SysMessageInfo rather than null when no message has the ID.
 */
using System.Data.SqlClient;
using DRALEVIA.Model;
using DRALEVIA.IDateAccess;
using DRALEVIA.Core.Data;
using System.Data;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 平台消息数据访问类
    /// </summary>
    public class SysMessage : ISysMessage
    {
        #region ISysMessage 成员

        /// <summary>
        /// 根据对象添加系统消息
        /// </summary>
        /// <param name="sminfo">SysMessageInfo对象</param>
        /// <returns>返回插入后影响行数</returns>
        public int Insert(SysMessageInfo sminfo)
        {
            // Only type, title and content are sent; the caller does not supply SM_ID.
            SqlParameter[] parameters = new SqlParameter[]
		    {
			    new SqlParameter("@SM_Type",sminfo.SM_Type),
			    new SqlParameter("@SM_Title",sminfo.SM_Title),
			    new SqlParameter("@SM_Content",sminfo.SM_Content)
		    };
            int result = SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_InsertSysmessage", parameters);
            return result;
        }
        /// <summary>
        /// 根据ID更新系统消息
        /// </summary>
        /// <param name="sminfo">SysMessageInfo对象</param>
        /// <returns>返回更新后影响行数</returns>
        public int Update(SysMessageInfo sminfo)
        {
            // SM_ID selects which message receives the new type, title and content.
            SqlParameter[] parameters = new SqlParameter[]
		    {
			    new SqlParameter("@SM_ID",sminfo.SM_ID),
			    new SqlParameter("@SM_Type",sminfo.SM_Type),
			    new SqlParameter("@SM_Title",sminfo.SM_Title),
			    new SqlParameter("@SM_Content",sminfo.SM_Content)
		    };
            int result = SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_UpdateSysmessage", parameters);
            return result;
        }
        /// <summary>
        /// 系统消息DataTable数据集对象
        /// </summary>
        /// <param name="strWhere">查询条件</param>
        /// <param name="strOrderBy">排序</param>
        /// <returns>DataTable数据集对象</returns>
        public DataTable GetDataTable(string strWhere, string strOrderBy)
        {
            // Both strings are passed through unchanged, so callers write the full where and order
            // text themselves.
            SqlParameter[] parameters = new SqlParameter[]
		    {
			    new SqlParameter("@strWhere",strWhere),
			    new SqlParameter("@strTableName","u_sysmessage"),
			    new SqlParameter("@strOrder",strOrderBy)
		    };
            return DRALEVIA.Core.Data.SqlHelper.GetDataTable("XYP_SelectByWhere", parameters);
        }
        /// <summary>
        /// 将逗号分隔的ID列表转换为数字列表
        /// </summary>
        private static string ToIdList(string ids)
        {
            // Rebuilds the list from parsed longs, e.g. "4, 9" gives "4,9". Null, empty or
            // non-numeric entries throw FormatException, and out-of-range ones throw
            // OverflowException, before any delete is attempted.
            string[] parts = (ids ?? "").Split(',');
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = long.Parse(parts[i].Trim()).ToString();
            }
            return string.Join(",", parts);
        }
        /// <summary>
        /// 根据ID删除消息
        /// </summary>
        /// <param name="smids">逗号分隔的消息ID的字符串</param>
        /// <returns>返回删除的行数</returns>
        public int Delete(string smids)
        {
            smids = ToIdList(smids);
            SqlParameter[] parameters = new SqlParameter[]
		    {
			    new SqlParameter("@strWhere","where SM_ID in (" + smids + ")"),
			    new SqlParameter("@strTableName","u_sysmessage")
		    };
            return SqlHelper.DeleteByWhere("usp_DeleteByWhere", parameters);
        }
        /// <summary>
        /// 根据SMID获取系统消息对象
        /// </summary>
        /// <param name="smid">系统消息ID</param>
        /// <returns>返回一个系统消息对象</returns>
        public SysMessageInfo GetItem(int smid)
        {
            SysMessageInfo sminfo = null;
            SqlParameter[] parameters = new SqlParameter[]
		    {
			    new SqlParameter("@strWhere","where SM_ID=" + smid.ToString()),
			    new SqlParameter("@strTableName","u_sysmessage"),
			    new SqlParameter("@strOrder","")
		    };
            using (SqlDataReader sdr = SqlHelper.ExecuteReader(CommandType.StoredProcedure, "XYP_SelectByWhere", parameters))
            {
                if (sdr.Read())
                {
                    // Columns are read by position, so the first four must be an int ID, a
                    // smallint type and two strings for title and content; GetString throws if
                    // title or content is NULL.
                    sminfo = new SysMessageInfo(
                        sdr.GetInt32(0),
                        sdr.GetInt16(1),
                        sdr.GetString(2),
                        sdr.GetString(3)
                        );
                }
                else
                {
                    // A caller therefore cannot test for null to find out that the message does
                    // not exist.
                    sminfo = new SysMessageInfo();
                }
            }
            return sminfo;
        }

        #endregion
    }
}
