/*
 * Data-access contract behind Show: read one exhibition, insert with the new id returned, delete
 * by id list and run filtered, ordered queries.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// Show 数据访问接口
    /// </summary>
    public interface IShow
    {
        ShowInfo GetItem(long id);
        int Insert(ShowInfo info, out long id);
        int Delete(string ids);
        DataTable GetDataTable(string where, string order);
    }
}
