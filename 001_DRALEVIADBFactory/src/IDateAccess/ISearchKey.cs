/*
 * Data-access contract for search keys: a top table per module, and UpdateNumberOfSearches for a
 * keyword in a module.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// SearchKey 数据访问接口
    /// </summary>
    public interface ISearchKey
    {
        DataTable GetTopDataTable(string module);
        void UpdateNumberOfSearches(string keyword, string module);
    }
}
