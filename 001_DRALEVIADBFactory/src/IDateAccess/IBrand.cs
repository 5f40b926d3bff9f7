/*
 * Data-access contract for brands: insert that outputs the new long id, update, fetch by id and
 * delete by ids.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// Brand 数据访问接口
    /// </summary>
    public interface IBrand
    {
        int Insert(BrandInfo info, out long id);
        int Update(BrandInfo info);
        BrandInfo GetItem(long id);
        int Delete(string ids);
    }
}
