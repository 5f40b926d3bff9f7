/*
 * Keeps the settings for automatic static page generation in b_HTMLPageSet. Parameters builds one
 * list with a value and a time value for each page kind, ending with @HPS_ID. Insert cuts that
 * last element off before calling its procedure, while Update sends the full list. GetDataTable
 * reads rows through the XYP_SelectByWhere procedure.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DRALEVIA.Model;
using DRALEVIA.IDateAccess;
using DRALEVIA.Core.Data;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 静态页自动生成设置数据访问类（b_HTMLPageSet）
    /// </summary>
    public class HTMLPageSet : IHTMLPageSet
    {
        private static SqlParameter[] Parameters(HtmlPageSetInfo info)
        {
            // Null model values are sent as DBNull.Value. The model's HPS_Bussiness and
            // HPS_Bussinesstime properties feed the @HPS_Business parameters.
            return new SqlParameter[]
            {
                new SqlParameter("@HPS_Index", (object)info.HPS_Index ?? DBNull.Value),
                new SqlParameter("@HPS_Indextime", (object)info.HPS_Indextime ?? DBNull.Value),
                new SqlParameter("@HPS_Supply", (object)info.HPS_Supply ?? DBNull.Value),
                new SqlParameter("@HPS_Supplytime", (object)info.HPS_Supplytime ?? DBNull.Value),
                new SqlParameter("@HPS_Demand", (object)info.HPS_Demand ?? DBNull.Value),
                new SqlParameter("@HPS_Demandtime", (object)info.HPS_Demandtime ?? DBNull.Value),
                new SqlParameter("@HPS_Business", (object)info.HPS_Bussiness ?? DBNull.Value),
                new SqlParameter("@HPS_Businesstime", (object)info.HPS_Bussinesstime ?? DBNull.Value),
                new SqlParameter("@HPS_Corporation", (object)info.HPS_Corporation ?? DBNull.Value),
                new SqlParameter("@HPS_Corporationtime", (object)info.HPS_Corporationtime ?? DBNull.Value),
                new SqlParameter("@HPS_Address", (object)info.HPS_Address ?? DBNull.Value),
                new SqlParameter("@HPS_Addresstime", (object)info.HPS_Addresstime ?? DBNull.Value),
                new SqlParameter("@HPS_Engage", (object)info.HPS_Engage ?? DBNull.Value),
                new SqlParameter("@HPS_Engagetime", (object)info.HPS_Engagetime ?? DBNull.Value),
                new SqlParameter("@HPS_ID", info.HPS_ID)
            };
        }

        /// <summary>
        /// 添加设置，返回影响行数
        /// </summary>
        public int Insert(HtmlPageSetInfo info)
        {
            SqlParameter[] p = Parameters(info);
            // Drops the last element, so @HPS_ID must stay at the end of Parameters; the 15
            // parameters become 14.
            Array.Resize(ref p, p.Length - 1);
            return SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_InsertHTMLPageSet", p);
        }

        /// <summary>
        /// 修改编号为 HPS_ID 的设置，返回影响行数
        /// </summary>
        public int Update(HtmlPageSetInfo info)
        {
            return SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_UpdateHTMLPageSet", Parameters(info));
        }

        public DataTable GetDataTable(string strWhere, string strOrderBy)
        {
            SqlParameter[] parameters = new SqlParameter[]
            {
                new SqlParameter("@strWhere", strWhere),
                new SqlParameter("@strTableName", "b_HTMLPageSet"),
                new SqlParameter("@strOrder", strOrderBy)
            };
            // strWhere and strOrderBy go to XYP_SelectByWhere as parameter values, together with
            // the fixed table name b_HTMLPageSet.
            return SqlHelper.GetDataTable("XYP_SelectByWhere", parameters);
        }
    }
}
