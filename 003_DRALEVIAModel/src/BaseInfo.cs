/*
 * Holds the fields shared by business info models such as DemandInfo. A new object starts with
 * empty strings, the current time for its end and publish times, and the Wait audit state.
 */
using System;

namespace DRALEVIA.Model
{
    /// <summary>
    /// 供求、招商、服务等商业信息的共同部分
    /// </summary>
    public class BaseInfo
    {
        /// <summary>信息编号</summary>
        public long InfoID { get; set; }
        /// <summary>发布的会员</summary>
        public long UserID { get; set; }
        public string Title { get; set; } = "";
        public string InfoContent { get; set; } = "";
        /// <summary>信息类别（模块的 InfoType 编号）</summary>
        public int InfoType { get; set; }
        /// <summary>所属分类</summary>
        public long SortID { get; set; }
        /// <summary>所属分类的名称（读自视图）</summary>
        public string SortName { get; set; } = "";
        /// <summary>
        /// DateTime.Now is read separately for EndTime and PublishTime when the object is
        /// constructed.
        /// </summary>
        public DateTime EndTime { get; set; } = DateTime.Now;
        /// <summary>有效天数，0 表示按 EndTime</summary>
        public int UseFulDate { get; set; }
        /// <summary>自定义属性值所在行（b_FieldContent 表的 C_ID），0 为没有</summary>
        public int FieldID { get; set; }
        public DateTime PublishTime { get; set; } = DateTime.Now;
        /// <summary>审核状态（读自视图）</summary>
        public AuditingState State { get; set; } = AuditingState.Wait;
        /// <summary>详细页的种类：sell 或 buy</summary>
        public string SellBuy { get; set; } = "";
    }
}
