/*
 * Looks up a news channel by id, answering null for zero or negative ids without querying the
 * shared data-access object.
 */
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 资讯频道
    /// </summary>
    public class NewsTitles
    {
        private static readonly INewsTitles dal = DataAccess.CreateNewsTitle();

        /// <summary>
        /// 取频道，没有时为 null
        /// </summary>
        public NewsTitlesInfo GetItem(int id)
        {
            return id <= 0 ? null : dal.GetItem(id);
        }
    }
}
