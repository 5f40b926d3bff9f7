/*
 * Holds the page sizes for the member shop lists, read from shopconfig.config. A value left out of
 * the file deserializes as 0.
 */
namespace DRALEVIA.Configuration
{
    /// <summary>
    /// 会员商铺设置：config/shopconfig.config（商铺页面基类的 shopConfig），各列表每页条数
    /// </summary>
    public class ShopConfig : ConfigFile<ShopConfig>
    {
        public int InfoPageSize { get; set; }
        public int ProductPageSize { get; set; }
        public int JobPageSize { get; set; }
        public int NewsPageSize { get; set; }
        public int BrandPageSize { get; set; }
    }
}
