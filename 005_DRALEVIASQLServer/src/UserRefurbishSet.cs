/*
 * Records auto-refresh service purchases per user in the XY_InfoRefreshSet table. Insert and
 * Update pass the record's fields to stored procedures, and GetUserRefursh passes user, service
 * and type to XYP_GetRefresh. The remaining methods build WHERE clause text for the generic
 * XYP_SelectByWhere and usp_DeleteByWhere procedures. GetItem turns NULL numeric and text columns
 * into 0 or empty values instead of letting the conversion fail.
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
    /// Holds no fields; every method builds its own parameters and calls SqlHelper.
    /// </summary>
    public class UserRefurbishSet : IUserRefurbishSet
    {
        #region IUserRefurbishSet 成员

        /// <summary>
        /// 购买自动刷新服务
        /// </summary>
        /// <param name="ers">自动刷新服务实体对象</param>
        /// <returns></returns>
        public int Insert(UserRefurbishSetInfo ers)
        {
            // No R_ID is sent on insert; Update and GetItem identify a record by R_ID.
            SqlParameter[] sqlParameter = new SqlParameter[]
            {
                new SqlParameter("@U_ID",        ers.U_ID),
                new SqlParameter("@S_ID",        ers.S_ID),
                new SqlParameter("@S_Type",      ers.S_Type),
                new SqlParameter("@S_Tnum",      ers.S_Tnum),
                new SqlParameter("@S_Cnum",      ers.S_Cnum),
                new SqlParameter("@S_Bdate",     ers.S_Bdate),
                new SqlParameter("@S_Edate",     ers.S_Edate)
            };
            return SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_InsertRefreshSet", sqlParameter);
        }

        /// <summary>
        /// 更新自动刷新服务
        /// </summary>
        /// <param name="ers">自动刷新服务实体对象</param>
        /// <returns></returns>
        public int Update(UserRefurbishSetInfo ers)
        {
            // R_ID picks the record, and the other seven values are sent alongside it.
            SqlParameter[] sqlParameter =
            {
                new SqlParameter("@R_ID",        ers.R_ID),
                new SqlParameter("@U_ID",        ers.U_ID),
                new SqlParameter("@S_ID",        ers.S_ID),
                new SqlParameter("@S_Type",      ers.S_Type),
                new SqlParameter("@S_Tnum",      ers.S_Tnum),
                new SqlParameter("@S_Cnum",      ers.S_Cnum),
                new SqlParameter("@S_Bdate",     ers.S_Bdate),
                new SqlParameter("@S_Edate",     ers.S_Edate)
            };
            return SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_UpdateRefreshSet", sqlParameter);
        }

        /// <summary>
        /// 验证是否已经有刷新的权限
        /// </summary>
        /// <param name="U_ID">用户ID</param>
        /// <param name="S_ID">服务ID</param>
        /// <param name="type">服务类别</param>
        /// <returns></returns>
        public int GetUserRefursh(long U_ID, long S_ID, string type)
        {
            SqlParameter[] sqlParameter = new SqlParameter[]
            {
                new SqlParameter("@U_ID",    U_ID),
                new SqlParameter("@S_ID",    S_ID),
                new SqlParameter("@Type",    type)
            };
            // Only the number returned by SqlHelper.ExecuteNonQuery is passed back; no rows are
            // read.
            return SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_GetRefresh", sqlParameter);
        }

        /// <summary>
        /// 自动刷新使用情况的DataTable数据集对象
        /// </summary>
        /// <param name="U_ID">用户ID</param>
        /// <param name="S_ID">余额ID</param>
        /// <param name="Type">服务类别</param>
        /// <returns></returns>
        public DataTable GetDataTable(long U_ID, long S_ID, string Type)
        {
            ///通过Where条件查询数据
            string strWhere = "";
            // A long always prints as digits, so this test and the S_ID test always pass and the
            // clause always starts with both conditions, e.g. U_ID 8, S_ID 3, Type "top" gives
            // where U_ID= 8 and S_ID=3 and S_Type='top'.
            if (U_ID.ToString() != "")
            {
                strWhere = " where U_ID= " + U_ID.ToString();
            }
            if (S_ID.ToString() != "")
            {
                strWhere = strWhere + " and S_ID=" + S_ID.ToString();
            }
            // The type condition is the one optional part: an empty Type leaves it out, and any
            // single quotes in Type are doubled inside the literal.
            if (Type.ToString() != "")
            {
                strWhere = strWhere + " and S_Type='" + Type.ToString().Replace("'", "''") + "'";
            }
            SqlParameter[] parameters =
            {
                new SqlParameter("@strWhere",strWhere),
                new SqlParameter("@strTableName","XY_InfoRefreshSet"),
                new SqlParameter("@strOrder","")
            };
            // The clause is passed to XYP_SelectByWhere together with the table name and an empty
            // order.
            return SqlHelper.ExecuteTable(CommandType.StoredProcedure, "XYP_SelectByWhere", parameters);
        }

        /// <summary>
        /// 将逗号分隔的ID列表转换为数字列表
        /// </summary>
        private static string ToIdList(string ids)
        {
            // Trims and parses each piece as a long, e.g. " 5,6" gives "5,6"; null, empty or
            // non-numeric input throws FormatException, and out-of-range values throw
            // OverflowException.
            string[] parts = (ids ?? "").Split(',');
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = long.Parse(parts[i].Trim()).ToString();
            }
            return string.Join(",", parts);
        }

        /// <summary>
        /// 删除使用记录
        /// </summary>
        /// <param name="R_IDS">逗号分隔的IDS字符串</param>
        /// <returns>返回受影响行数</returns>
        public int Delete(string R_IDS)
        {
            SqlParameter[] parameters =
            {
                new SqlParameter("@strwhere",        "where R_ID in (" + ToIdList(R_IDS) + ")"),
                new SqlParameter("@strTableName",    "XY_InfoRefreshSet")
            };
            return SqlHelper.DeleteByWhere("usp_DeleteByWhere", parameters);
        }

        /// <summary>
        /// 使用服务记录实体
        /// </summary>
        /// <param name="R_ID">记录ID</param>
        /// <returns></returns>
        public UserRefurbishSetInfo GetItem(long R_ID)
        {
            // Builds e.g. Where R_ID=12, which XYP_SelectByWhere uses to find the single record.
            SqlParameter[] parameters =
            {
                new SqlParameter("@strWhere"," Where R_ID=" + R_ID.ToString()),
                new SqlParameter("@strTableName","XY_InfoRefreshSet"),
                new SqlParameter("@strOrder","")
            };

            // Stays null when no record has the R_ID.
            UserRefurbishSetInfo userRefurbishSetInfo = null;
            using (SqlDataReader sdr = SqlHelper.ExecuteReader(CommandType.StoredProcedure, "XYP_SelectByWhere", parameters))
            {
                if (sdr.Read())
                {
                    userRefurbishSetInfo = new UserRefurbishSetInfo();

                    // A NULL column comes back as DBNull, whose ToString is empty, so each check
                    // turns NULL into 0 or an empty string instead of letting Convert throw on
                    // empty text; e.g. a NULL S_Tnum gives S_Tnum = 0.
                    if (sdr["U_ID"].ToString() != "")
                    {
                        userRefurbishSetInfo.U_ID = Convert.ToInt64(sdr["U_ID"].ToString());
                    }
                    else
                    {
                        userRefurbishSetInfo.U_ID = 0;
                    }

                    if (sdr["S_ID"].ToString() != "")
                    {
                        userRefurbishSetInfo.S_ID = Convert.ToInt64(sdr["S_ID"].ToString());
                    }
                    else
                    {
                        userRefurbishSetInfo.S_ID = 0;
                    }

                    if (sdr["S_Type"].ToString() != "")
                    {
                        userRefurbishSetInfo.S_Type = sdr["S_Type"].ToString();
                    }
                    else
                    {
                        userRefurbishSetInfo.S_Type = "";
                    }

                    if (sdr["S_Tnum"].ToString() != "")
                    {
                        userRefurbishSetInfo.S_Tnum = Convert.ToInt32(sdr["S_Tnum"].ToString());
                    }
                    else
                    {
                        userRefurbishSetInfo.S_Tnum = 0;
                    }

                    if (sdr["S_Cnum"].ToString() != "")
                    {
                        userRefurbishSetInfo.S_Cnum = Convert.ToInt32(sdr["S_Cnum"].ToString());
                    }
                    else
                    {
                        userRefurbishSetInfo.S_Cnum = 0;
                    }
                    // The dates have no else branch, so a NULL begin or end date leaves the value
                    // that a new UserRefurbishSetInfo starts with.
                    if (sdr["S_Bdate"].ToString() != "")
                    {
                        userRefurbishSetInfo.S_Bdate = Convert.ToDateTime(sdr["S_Bdate"].ToString());
                    }
                    if (sdr["S_Edate"].ToString() != "")
                    {
                        userRefurbishSetInfo.S_Edate = Convert.ToDateTime(sdr["S_Edate"].ToString());
                    }
                }
            }
            return userRefurbishSetInfo;
        }
        #endregion
    }
}
