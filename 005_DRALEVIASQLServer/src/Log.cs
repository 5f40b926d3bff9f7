/*
 * Writes operator log entries through the XYP_InsertLog stored procedure and deletes them either
 * by a list of ids or all together, using the shared delete helper.
 */
using System.Data;
using System.Data.SqlClient;
using DRALEVIA.Core.Data;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 后台操作日志数据访问类（b_log）
    /// </summary>
    public class Log : ILog
    {
        public int Insert(LogInfo info)
        {
            SqlParameter[] parms = {
                new SqlParameter("@L_Title", info.L_Title ?? ""),
                new SqlParameter("@L_MF", info.L_MF ?? ""),
                new SqlParameter("@L_Content", info.L_Content ?? ""),
                new SqlParameter("@UM_ID", info.UM_ID)
            };
            return SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_InsertLog", parms);
        }

        /// <summary>
        /// 删除逗号分隔的日志编号
        /// </summary>
        public int Delete(string ids)
        {
            return MemberRows.Delete("b_log", "where L_ID in (" + MemberRows.IdList(ids) + ")");
        }

        public int DeleteAll()
        {
            // An empty condition is passed, unlike Delete, which limits the delete to the listed
            // ids.
            return MemberRows.Delete("b_log", "");
        }
    }
}
