/*
 * Data-access contract that the AdPlace business class calls to delete and insert ad strips.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// AdPlace 数据访问接口
    /// </summary>
    public interface IAdPlace
    {
        int Delete(string ids);
        int Insert(AdPlaceInfo info);
    }
}
