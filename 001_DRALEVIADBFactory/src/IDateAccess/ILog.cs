/*
 * Data-access contract for logs: insert one, delete by ids, or delete all.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// Log 数据访问接口
    /// </summary>
    public interface ILog
    {
        int Insert(LogInfo info);
        int Delete(string ids);
        int DeleteAll();
    }
}
