using System;

namespace DRALEVIA.Model
{
    /// <summary>
    /// 供求、招商、服务等商业信息的共同部分
    /// </summary>
    public class BaseInfo
    {
        public string Title { get; set; } = "";
        public string InfoContent { get; set; } = "";
        /// <summary>信息类别（模块的 InfoType 编号）</summary>
        public int InfoType { get; set; }
        /// <summary>所属分类</summary>
        public long SortID { get; set; }
        public DateTime EndTime { get; set; } = DateTime.Now;
        /// <summary>有效天数，0 表示按 EndTime</summary>
        public int UseFulDate { get; set; }
    }
}
