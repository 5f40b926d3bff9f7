using System.Data;
using System.Data.SqlClient;
using DRALEVIA.Core.Data;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 资讯数据访问类（n_News、频道 n_NewsTitleInfo；此处只有相关资讯，分支 news 中为完整的类）
    /// </summary>
    public class News : INews
    {
        public DataTable GetAboutNews(long newsId, int num)
        {
            return SqlHelper.ExecuteTable(CommandType.Text, "select top " + num
                + " n.NS_ID as ns_id, n.NT_ID as nt_id, n.NS_NewsName as ns_newsName, n.NS_AddTime as ns_addtime, t.NT_Name"
                + " from n_News n left join n_NewsTitleInfo t on cast(t.NT_ID as nvarchar(20)) = n.NT_ID"
                + " where n.NS_IsAuditing = 1 and n.NS_ID <> @NS_ID and n.NT_ID = (select NT_ID from n_News where NS_ID = @NS_ID)"
                + " order by n.NS_ID desc", new SqlParameter("@NS_ID", newsId));
        }
    }
}
