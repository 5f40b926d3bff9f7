/*
 * Data-access contract for product types, exposing only a fetch by long id.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// ProductType 数据访问接口
    /// </summary>
    public interface IProductType
    {
        ProductTypeInfo GetItem(long id);
    }
}
