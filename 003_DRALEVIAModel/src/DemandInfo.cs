/*
 * Extends BaseInfo with price, unit and quantity fields for a demand entry.
 */
namespace DRALEVIA.Model
{
    /// <summary>
    /// 加工（求购）信息（i_Demand）
    /// </summary>
    public class DemandInfo : BaseInfo
    {
        /// <summary>
        /// Starts at 0, as do LeastNum and CountNum.
        /// </summary>
        public decimal Price { get; set; }
        public string Unit { get; set; } = "";
        public int LeastNum { get; set; }
        public int CountNum { get; set; }
        /// <summary>加工信息不支持担保交易，总为 false</summary>
        public bool IsPayMent { get; set; }
    }
}
