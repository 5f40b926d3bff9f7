/*
 * Data-access contract for ad place types: insert returning the new id by ref, update, delete by
 * ids, a child-type lookup and table queries.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// AdPlaceType 数据访问接口
    /// </summary>
    public interface IAdPlaceType
    {
        int Insert(AdPlaceTypeInfo info, ref int id);
        int Update(AdPlaceTypeInfo info);
        int Delete(string ids);
        int GetSonType(string ids);
        DataTable GetDataTable(string where, string order);
    }
}
