/*
 * Holds one brand row. The string fields default to empty, and PublishTime defaults to the time
 * the object is created.
 */
using System;

namespace DRALEVIA.Model
{
    /// <summary>
    /// 品牌（u_Barnd）：Title 为品牌名称，InfoContent 为说明，SortID 为品牌类别
    /// </summary>
    public class BrandInfo
    {
        public long InfoID { get; set; }
        public long UserID { get; set; }
        public string Title { get; set; } = "";
        public string InfoContent { get; set; } = "";
        public long SortID { get; set; }
        public DateTime PublishTime { get; set; } = DateTime.Now;
    }
}
