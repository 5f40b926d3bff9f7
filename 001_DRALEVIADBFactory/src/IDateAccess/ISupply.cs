using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// Supply 数据访问接口
    /// </summary>
    public interface ISupply
    {
        DataTable GetAboutSellInfo(long infoId, int num);
    }
}
