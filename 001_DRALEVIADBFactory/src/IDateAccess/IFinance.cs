using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// Finance 数据访问接口
    /// </summary>
    public interface IFinance
    {
    }
}
