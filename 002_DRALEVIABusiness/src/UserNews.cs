/*
 * Reads and edits company news items, rejecting a non-positive id or null input before the shared
 * data-access object is reached: lookups then return null and updates return -2.
 */
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 企业会员的公司动态
    /// </summary>
    public class UserNews
    {
        private static readonly IUserNews dal = DataAccess.CreateUserNews();

        /// <summary>
        /// 取公司动态，没有时为 null
        /// </summary>
        public UserNewsInfo GetItem(int id)
        {
            return id <= 0 ? null : dal.GetItem(id);
        }

        /// <summary>
        /// 修改标题与内容，返回修改的条数，出错时返回 -2
        /// </summary>
        public int Update(UserNewsInfo info)
        {
            if (info == null || info.NewsId <= 0)
                return -2;
            return dal.Update(info);
        }
    }
}
