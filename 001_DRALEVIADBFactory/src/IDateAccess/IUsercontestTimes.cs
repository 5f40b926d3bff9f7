/*
 * Data-access contract for UsercontestTimes records: insert with a cash flag, a top-N read with
 * chosen fields, a success table read, and ExecuteTable taking a raw SQL string.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// UsercontestTimes 数据访问接口
    /// </summary>
    public interface IUsercontestTimes
    {
        int Insert(UsercontestTimesInfo info, bool cash);
        DataTable GetTopDataTable(string where, string order, string fields, int top);
        DataTable ExecuteTable(string sql);
        DataTable GetSuccessTable(string where, string order);
    }
}
