/*
 * Looks up product categories and never hands back null: a missing category becomes an empty
 * ProductTypeInfo, so callers detect absence by its fields.
 */
using DRALEVIA.Model;
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 产品类别（i_ProductType）
    /// </summary>
    public class ProductType
    {
        private static readonly IProductType dal = DataAccess.CreateProductType();

        /// <summary>
        /// 取类别；不存在时是各项为空的 ProductTypeInfo
        /// </summary>
        public ProductTypeInfo GetItem(long id)
        {
            return dal.GetItem(id) ?? new ProductTypeInfo();
        }
    }
}
