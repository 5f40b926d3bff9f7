/*
 * Data-access contract for HTML page settings: insert, update and table reads filtered by where
 * and order-by strings.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// HTMLPageSet 数据访问接口
    /// </summary>
    public interface IHTMLPageSet
    {
        int Insert(HtmlPageSetInfo info);
        int Update(HtmlPageSetInfo info);
        DataTable GetDataTable(string strWhere, string strOrderBy);
    }
}
