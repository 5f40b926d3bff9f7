/*
 * Data-access contract for faith settings: insert, update and a table read that takes no
 * arguments.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// FaithSet 数据访问接口
    /// </summary>
    public interface IFaithSet
    {
        int Insert(FaithSetInfo info);
        int Update(FaithSetInfo info);
        DataTable GetDataTable();
    }
}
