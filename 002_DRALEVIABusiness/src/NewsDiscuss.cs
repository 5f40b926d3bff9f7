/*
 * Comments on news items, passed directly to the INewsDiscuss implementation created once by
 * DataAccess.
 */
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 资讯评论
    /// </summary>
    public class NewsDiscuss
    {
        private static readonly INewsDiscuss dal = DataAccess.CreateNewsDiscuss();

        /// <summary>
        /// 会员发表评论，返回保存的条数
        /// </summary>
        public int Insert(long newsId, long userId, string content)
        {
            return dal.Insert(newsId, userId, content);
        }
    }
}
