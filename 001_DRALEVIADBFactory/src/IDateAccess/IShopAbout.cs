/*
 * Data-access contract for ShopAbout entries, fetched by a temppath and a name.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// ShopAbout 数据访问接口
    /// </summary>
    public interface IShopAbout
    {
        ShopAboutInfo GetItem(string temppath, string name);
    }
}
