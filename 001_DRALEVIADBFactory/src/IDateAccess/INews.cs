using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// News 数据访问接口
    /// </summary>
    public interface INews
    {
        DataTable GetAboutNews(long newsId, int num);
    }
}
