/*
 * Data-access contract for brand types: insert, update, fetch and delete, plus two int-returning
 * lookups over a set of ids for child types and sub-brands.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// BrandType 数据访问接口
    /// </summary>
    public interface IBrandType
    {
        int Insert(BrandTypeInfo info);
        int Update(BrandTypeInfo info);
        BrandTypeInfo GetItem(int id);
        int Delete(string ids);
        int IsHaveSonType(string ids);
        int HasSubBrand(string ids);
    }
}
