/*
 * Guards news operations before they reach the shared data-access object. Null input, non-positive
 * ids or an empty id list return the error code -2 or null without any database call. Valid input
 * is forwarded as is.
 */
using System.Data;
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 资讯
    /// </summary>
    public class News
    {
        private static readonly INews dal = DataAccess.CreateNews();

        /// <summary>
        /// 添加资讯，newsId 返回新编号；所选栏目下已有同标题的资讯时返回 -1，出错时返回 -2
        /// </summary>
        public int Insert(NewsInfo info, out long newsId)
        {
            // An out parameter must be set on every path, so the null-input return also leaves
            // newsId at 0.
            newsId = 0;
            if (info == null)
                return -2;
            return dal.Insert(info, out newsId);
        }

        public int Update(NewsInfo info)
        {
            if (info == null || info.NewsId <= 0)
                return -2;
            return dal.Update(info);
        }

        /// <summary>
        /// 删除资讯（编号以逗号分隔），返回删除的条数，出错时返回 -2
        /// </summary>
        public int Delete(string ids)
        {
            if (string.IsNullOrEmpty(ids))
                return -2;
            return dal.Delete(ids);
        }

        /// <summary>
        /// 取资讯，没有时为 null
        /// </summary>
        public NewsInfo GetItem(long newsId)
        {
            return newsId <= 0 ? null : dal.GetItem(newsId);
        }

        /// <summary>
        /// 相关资讯：与该资讯同在第一个频道的其他已审核资讯，最新的 num 条
        /// （列 ns_id、nt_id、ns_newsName、ns_addtime、NT_Name）
        /// </summary>
        public DataTable GetAboutNews(long newsId, int num)
        {
            // Returns null rather than an empty table when either argument is zero or negative
            // (for example num 0), so callers must test for null.
            return newsId <= 0 || num <= 0 ? null : dal.GetAboutNews(newsId, num);
        }
    }
}
