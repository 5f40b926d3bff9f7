/*
 * Adds one comment row for a news item and a user to n_NewsDiscuss and returns the affected row
 * count.
 */
using System.Data;
using System.Data.SqlClient;
using DRALEVIA.Core.Data;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 资讯评论数据访问类（n_NewsDiscuss）
    /// </summary>
    public class NewsDiscuss : INewsDiscuss
    {
        public int Insert(long newsId, long userId, string content)
        {
            // content goes in as a parameter exactly as given, with no replacement of null by an
            // empty string.
            return SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into n_NewsDiscuss (NS_ID, U_ID, ND_Content) values (@NS_ID, @U_ID, @ND_Content)",
                new SqlParameter("@NS_ID", newsId), new SqlParameter("@U_ID", userId), new SqlParameter("@ND_Content", content));
        }
    }
}
