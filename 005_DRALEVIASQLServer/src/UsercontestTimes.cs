/*
 * Handles keyword bidding. Insert places a bid through KeywordTimes.Run, and the query methods
 * assemble SELECT text over the bidding views from fragments supplied by the caller.
 */
using System.Data;
using System.Data.SqlClient;
using DRALEVIA.Core.Data;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 竞价出价数据访问类（k_UserContestTimes，视图 XYV_UserForContestTimes、XYV_AbortedKeywordInfo）
    /// </summary>
    public class UsercontestTimes : IUsercontestTimes
    {
        public int Insert(UsercontestTimesInfo info, bool cash)
        {
            // cash goes to the procedure as @Cash alongside the bid amount and the ids.
            return KeywordTimes.Run("XYP_InsertUserContestTimes", new SqlParameter("@KT_ID", info.KT_ID), new SqlParameter("@U_ID", info.U_ID),
                new SqlParameter("@UT_Money", info.UT_Money), new SqlParameter("@Cash", cash));
        }

        public DataTable GetTopDataTable(string where, string order, string fields, int top)
        {
            // where and order must each be a complete clause with its keyword, or empty, because
            // they are appended as written. For example, top 5 gives "select top 5 <fields> from
            // XYV_UserForContestTimes where ... order by ...".
            return SqlHelper.ExecuteTable("select top " + top + " " + fields + " from XYV_UserForContestTimes " + where + " " + order);
        }

        public DataTable ExecuteTable(string sql)
        {
            return SqlHelper.ExecuteTable(sql);
        }

        public DataTable GetSuccessTable(string where, string order)
        {
            // where must be a non-empty clause starting with "where", because " and U_ID in (...)"
            // is appended right after it. The query keeps rows whose U_ID is one of U_ID1 to U_ID3
            // and returns each KT_ID's latest UT_Time.
            return SqlHelper.ExecuteTable("select KT_ID, max(UT_Time) as UT_Time from XYV_AbortedKeywordInfo " + where +
                " and U_ID in (U_ID1, U_ID2, U_ID3) group by KT_ID " + order);
        }
    }
}
