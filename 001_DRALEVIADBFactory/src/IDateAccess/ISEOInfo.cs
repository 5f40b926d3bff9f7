/*
 * Data-access contract for SEO settings: insert, update and fetch by module name.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// SEOInfo 数据访问接口
    /// </summary>
    public interface ISEOInfo
    {
        int Insert(SEOInfoInfo seii);
        int Update(SEOInfoInfo seii);
        SEOInfoInfo GetItem(string moduleName);
    }
}
