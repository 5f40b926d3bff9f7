/*
 * Data-access contract for Engageinfo records: insert with an out id, update, delete by ids, and a
 * fetch that also takes a table name.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// Engageinfo 数据访问接口
    /// </summary>
    public interface IEngageinfo
    {
        int Insert(Engageinfo info, out long id);
        int Update(Engageinfo info);
        int Delete(string ids);
        Engageinfo GetItem(long id, string table);
    }
}
