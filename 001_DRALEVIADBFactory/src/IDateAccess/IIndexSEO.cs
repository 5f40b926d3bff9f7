/*
 * Data-access contract for index SEO settings: insert, update and a fetch keyed by module name.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// IndexSEO 数据访问接口
    /// </summary>
    public interface IIndexSEO
    {
        int Insert(IndexSEOInfo eis);
        int Update(IndexSEOInfo eis);
        IndexSEOInfo GetItem(string modultName);
    }
}
