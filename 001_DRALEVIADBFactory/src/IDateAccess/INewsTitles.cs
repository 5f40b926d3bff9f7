/*
 * Data-access contract for news titles, exposing only a fetch by int id.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// NewsTitles 数据访问接口
    /// </summary>
    public interface INewsTitles
    {
        NewsTitlesInfo GetItem(int id);
    }
}
