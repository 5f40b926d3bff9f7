/*
 * Data-access contract for news: insert with an out news id, update, delete by ids, fetch, and
 * GetAboutNews taking a news id and a count.
 */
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
        int Insert(NewsInfo info, out long newsId);
        int Update(NewsInfo info);
        int Delete(string ids);
        NewsInfo GetItem(long newsId);
        DataTable GetAboutNews(long newsId, int num);
    }
}
