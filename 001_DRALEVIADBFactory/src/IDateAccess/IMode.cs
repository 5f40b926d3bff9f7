using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// Mode 数据访问接口
    /// </summary>
    public interface IMode
    {
        DataTable GetDataTable();
    }
}
