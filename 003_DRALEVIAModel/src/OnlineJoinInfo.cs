/*
 * One join application as plain properties; AddTime is stamped with local time when the object is
 * created, and HasReply starts false, so a new application reads as unseen.
 */
using System;

namespace DRALEVIA.Model
{
    /// <summary>
    /// 在线加盟申请（XY_OnlineJoin）：UserID 为申请的会员，InfoUserID 为招商信息（InvestmentID）的发布者
    /// </summary>
    public class OnlineJoinInfo
    {
        /// <summary>
        /// Row key; 0 until assigned.
        /// </summary>
        public long ID { get; set; }
        public long InvestmentID { get; set; }
        public long InfoUserID { get; set; }
        public long UserID { get; set; }
        public string Title { get; set; } = "";
        public string InfoContent { get; set; } = "";
        /// <summary>原有产品</summary>
        public string QuondamProduct { get; set; } = "";
        /// <summary>申请加盟的地区</summary>
        public string AreaNames { get; set; } = "";
        public DateTime AddTime { get; set; } = DateTime.Now;
        /// <summary>发布者已查看</summary>
        public bool HasReply { get; set; }
    }
}
