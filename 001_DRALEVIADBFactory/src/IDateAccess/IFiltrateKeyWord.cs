/*
 * Data-access contract for filter keywords, exposing one table read with no arguments.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// FiltrateKeyWord 数据访问接口
    /// </summary>
    public interface IFiltrateKeyWord
    {
        DataTable GetDataTable();
    }
}
