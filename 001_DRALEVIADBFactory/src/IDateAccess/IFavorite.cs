/*
 * Data-access contract for favorites, limited to deleting by an ids string.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// Favorite 数据访问接口
    /// </summary>
    public interface IFavorite
    {
        int Delete(string ids);
    }
}
