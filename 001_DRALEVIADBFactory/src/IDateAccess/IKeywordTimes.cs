/*
 * Data-access contract for KeywordTimes records: insert, update, delete, fetch, GetEstate, a top-N
 * table read with chosen fields, and SetKeywordTimesEnd, which takes a cash flag and hands back a
 * result string by ref.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// KeywordTimes 数据访问接口
    /// </summary>
    public interface IKeywordTimes
    {
        int Insert(KeywordTimesInfo info);
        int Update(KeywordTimesInfo info);
        int Delete(string ids);
        int GetEstate(long id);
        KeywordTimesInfo GetItem(long id);
        DataTable GetDataTable(string where, string order, string fields, int top);
        int SetKeywordTimesEnd(long id, bool cash, ref string result);
    }
}
