/*
 * Looks up one product category in i_ProductType by id and returns its name in a ProductTypeInfo.
 */
using System.Data;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 产品类别数据访问类（i_ProductType）
    /// </summary>
    public class ProductType : IProductType
    {
        /// <summary>
        /// 取类别，没有时为 null
        /// </summary>
        public ProductTypeInfo GetItem(long id)
        {
            // A missing category yields null; PT_ID is set from the argument, not read from the
            // row.
            DataRow row = MemberRows.First("i_ProductType", "where PT_ID=" + id);
            if (row == null)
                return null;
            ProductTypeInfo info = new ProductTypeInfo();
            info.PT_ID = id;
            info.PT_Name = MemberRows.Str(row, "PT_Name");
            return info;
        }
    }
}
