/*
 * Data-access contract for areas: fetch one by id, and GetSubIds returning a string for an id.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// Area 数据访问接口
    /// </summary>
    public interface IArea
    {
        AreaInfo GetItem(int id);
        string GetSubIds(int id);
    }
}
