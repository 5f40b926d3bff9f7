/*
 * Handles member bids in keyword bidding batches through one shared data-access object. Placing a
 * bid also passes the site's configured bid money type, so the data layer checks the balance of
 * the matching account. The query methods return DataTables, and two of them run SQL that the
 * caller builds in full.
 */
using System.Data;
using DRALEVIA.Configuration;
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 会员在关键字竞价批次中的出价
    /// </summary>
    public class UsercontestTimes
    {
        private static readonly IUsercontestTimes dal = DataAccess.CreateUsercontestTimes();

        /// <summary>
        /// 出价：批次须在竞价时段内且未结束，出价须不低于底价并高于当前最高价，否则返回 -2；
        /// 会员帐户（按网站设置为现金或虚拟币）余额低于出价时返回 -1；成功返回 0
        /// </summary>
        public int Insert(UsercontestTimesInfo info)
        {
            // The money type is read from the site settings on each call, so a changed setting
            // applies to the next bid.
            return dal.Insert(info, WebInfo.Instance.BidMoneyType);
        }

        /// <summary>
        /// 出价及会员名（XYV_UserForContestTimes）的前 top 行
        /// </summary>
        public DataTable GetTopDataTable(string where, string order, string fields, int top)
        {
            return dal.GetTopDataTable(where, order, fields, top);
        }

        /// <summary>
        /// 会员正参与的批次（调用者给出整条查询）
        /// </summary>
        public DataTable GetJoinNowDataTable(string sql)
        {
            // Runs the caller's SQL text unchanged; this method and GetAbortedKeyWordTimesID
            // differ only in name.
            return dal.ExecuteTable(sql);
        }

        /// <summary>
        /// 会员没有竞得的批次编号（调用者给出整条查询）
        /// </summary>
        public DataTable GetAbortedKeyWordTimesID(string sql)
        {
            return dal.ExecuteTable(sql);
        }

        /// <summary>
        /// 会员竞得的批次（KT_ID、最后出价时间 UT_Time）；where 含关键字，order 按 UT_Time 或 KT_ID
        /// </summary>
        public DataTable GetSuccessTable(string where, string order)
        {
            return dal.GetSuccessTable(where, order);
        }
    }
}
