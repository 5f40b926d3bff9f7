/*
 * Plain data holder for one exhibition; strings default to empty, every date field to the local
 * creation time, and State to Wait until changed.
 */
using System;

namespace DRALEVIA.Model
{
    /// <summary>
    /// 展会信息（i_ShowInfo）
    /// </summary>
    public class ShowInfo
    {
        public long InfoID { get; set; }
        public long UserID { get; set; }
        public string Infotitle { get; set; } = "";
        public string Contents { get; set; } = "";
        /// <summary>展会类别（i_ShowType）</summary>
        public long Typeid { get; set; }
        public string Place { get; set; } = "";
        public string Sponsor { get; set; } = "";
        /// <summary>
        /// BeginTime and EndTime start at the same instant, so an unset range has zero length.
        /// </summary>
        public DateTime BeginTime { get; set; } = DateTime.Now;
        public DateTime EndTime { get; set; } = DateTime.Now;
        /// <summary>信息有效天数</summary>
        public double SHI_EndDate { get; set; }
        /// <summary>信息截止时间</summary>
        public DateTime InfoEndTime { get; set; } = DateTime.Now;
        /// <summary>审核状态</summary>
        public AuditingState State { get; set; } = AuditingState.Wait;
    }
}
