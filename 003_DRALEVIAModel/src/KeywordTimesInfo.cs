/*
 * Holds one bidding batch. The only constructor takes all twelve values in declared order and
 * copies each into its property, so no parameterless construction exists and callers must supply
 * every value up front. The properties stay settable afterwards.
 */
using System;

namespace DRALEVIA.Model
{
    /// <summary>
    /// 关键字竞价批次（k_KeywordTimes）：竞价时段、底价、一口价（0 为没有）、每次加价的下限与上限（上限 0 为不限）、
    /// 投放时段；KT_EndSign 为批次已结束（已结算）
    /// </summary>
    public class KeywordTimesInfo
    {
        /// <summary>
        /// Values are copied as given; nothing here compares the two time ranges or the add limits
        /// with each other.
        /// </summary>
        public KeywordTimesInfo(long ktId, string title, int kiId, decimal basePrice, decimal fixedPrice, DateTime beginTime, DateTime endTime,
            int addMin, int addMax, DateTime putTime, DateTime putEndTime, bool endSign)
        {
            KT_ID = ktId;
            KT_Title = title;
            KI_ID = kiId;
            KT_BasePrice = basePrice;
            KT_FixedPrice = fixedPrice;
            KT_BeginTime = beginTime;
            KT_EndTime = endTime;
            KT_AddMin = addMin;
            KT_AddMax = addMax;
            KT_PutTime = putTime;
            KT_PutEndTime = putEndTime;
            KT_EndSign = endSign;
        }

        public long KT_ID { get; set; }
        public string KT_Title { get; set; }
        public int KI_ID { get; set; }
        /// <summary>
        /// Prices use decimal so amounts stay exact, while the add limits below are ints, so each
        /// increment is a whole unit.
        /// </summary>
        public decimal KT_BasePrice { get; set; }
        public decimal KT_FixedPrice { get; set; }
        public DateTime KT_BeginTime { get; set; }
        public DateTime KT_EndTime { get; set; }
        public int KT_AddMin { get; set; }
        public int KT_AddMax { get; set; }
        public DateTime KT_PutTime { get; set; }
        public DateTime KT_PutEndTime { get; set; }
        public bool KT_EndSign { get; set; }
    }
}
