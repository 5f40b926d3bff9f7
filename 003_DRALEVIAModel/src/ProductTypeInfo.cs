/*
 * One category row whose PT_ID is nullable, so an unsaved type has no id.
 */
namespace DRALEVIA.Model
{
    /// <summary>
    /// 产品类别（i_ProductType）：供应信息与品牌的分类
    /// </summary>
    public class ProductTypeInfo
    {
        public long? PT_ID { get; set; }
        public string PT_Name { get; set; } = "";
    }
}
