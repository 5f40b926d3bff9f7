using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 招聘的职位类别
    /// </summary>
    public class Post
    {
        private static readonly IPost dal = DataAccess.CreatePost();

        /// <summary>
        /// 职位类别，没有时为 null
        /// </summary>
        public PostInfo GetItem(int id)
        {
            return dal.GetItem(id);
        }
    }
}
