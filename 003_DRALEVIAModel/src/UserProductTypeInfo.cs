/*
 * Holds one product category of a member's shop: its number, the owning member and its name.
 */
namespace DRALEVIA.Model
{
    /// <summary>
    /// 会员商铺的公司产品分类（XY_CompanyProductType），供应信息以 companyproducttypeid 归入
    /// </summary>
    public class UserProductTypeInfo
    {
        public int ID { get; set; }
        public long UserId { get; set; }
        public string Ptname { get; set; } = "";
    }
}
