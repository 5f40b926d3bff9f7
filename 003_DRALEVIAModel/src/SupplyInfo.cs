/*
 * Adds price, quantity and payment fields to the common BaseInfo members; Price is decimal for
 * exact amounts, and both quantities are whole numbers.
 */
namespace DRALEVIA.Model
{
    /// <summary>
    /// 供应信息（i_Supply）
    /// </summary>
    public class SupplyInfo : BaseInfo
    {
        public decimal Price { get; set; }
        public string Unit { get; set; } = "";
        /// <summary>最小起订量</summary>
        public int LeastNum { get; set; }
        /// <summary>供货总量</summary>
        public int CountNum { get; set; }
        /// <summary>是否支持担保交易</summary>
        public bool IsPayMent { get; set; }
        /// <summary>会员自己的产品分类（XY_CompanyProductType）</summary>
        public long CompanyProductTypeId { get; set; }
    }
}
