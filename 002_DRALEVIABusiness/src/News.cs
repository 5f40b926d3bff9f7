using System.Data;
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 资讯（此处只有 /Common/webservice.ashx 所用的相关资讯；分支 news 中的 News 为完整的类）
    /// </summary>
    public class News
    {
        private static readonly INews dal = DataAccess.CreateNews();

        /// <summary>
        /// 相关资讯：与该资讯同频道的其他已审核资讯，最新的 num 条
        /// （列 ns_id、nt_id、ns_newsName、ns_addtime、NT_Name）
        /// </summary>
        public DataTable GetAboutNews(long newsId, int num)
        {
            return newsId <= 0 || num <= 0 ? null : dal.GetAboutNews(newsId, num);
        }
    }
}
