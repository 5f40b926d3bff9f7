/*
 * Forwards job-category lookup, insert, update and delete to one shared data-access object without
 * checks of its own, so the return codes are those of the data layer.
 */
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

        /// <summary>
        /// 添加职位类别：成功返回 1，同一上级下已有同名类别时返回 -1
        /// </summary>
        public int Insert(PostInfo info)
        {
            return dal.Insert(info);
        }

        /// <summary>
        /// Adds no checks before forwarding; its result is whatever the data layer returns.
        /// </summary>
        public int Update(PostInfo info)
        {
            return dal.Update(info);
        }

        /// <summary>
        /// 删除逗号分隔的职位类别，返回删除的条数
        /// </summary>
        public int Delete(string ids)
        {
            return dal.Delete(ids);
        }
    }
}
