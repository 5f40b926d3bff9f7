/*
 * Data-access contract for keywords: insert, update, delete by ids, fetch by int id, and GetEstate
 * returning an int for one id.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// Keyword 数据访问接口
    /// </summary>
    public interface IKeyword
    {
        int Insert(KeywordInfo info);
        int Update(KeywordInfo info);
        int Delete(string ids);
        int GetEstate(int id);
        KeywordInfo GetItem(int id);
    }
}
