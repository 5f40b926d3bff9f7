/*
 * Holds one member's bid in a bidding batch: the batch, the member and the amount.
 */
namespace DRALEVIA.Model
{
    /// <summary>
    /// 会员在竞价批次中的一次出价（k_UserContestTimes）
    /// </summary>
    public class UsercontestTimesInfo
    {
        public long KT_ID { get; set; }
        public long U_ID { get; set; }
        public decimal UT_Money { get; set; }
    }
}
