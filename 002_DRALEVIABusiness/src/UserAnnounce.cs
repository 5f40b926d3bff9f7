/*
 * Saves and reads each member's single shop announcement through a shared data-access object;
 * callers need no existence check before saving, since one call covers both adding and changing.
 */
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 会员商铺的公告，每个会员一条
    /// </summary>
    public class UserAnnounce
    {
        private static readonly IUserAnnounce dal = DataAccess.CreateUserAnnounce();

        /// <summary>
        /// 保存会员的公告：没有时添加，有时修改；返回保存的条数
        /// </summary>
        public int InsertAndUpdate(UserAnnounceInfo info)
        {
            return dal.InsertAndUpdate(info);
        }

        /// <summary>
        /// 会员的公告，没有时为空串
        /// </summary>
        public string GetContent(long userId)
        {
            return dal.GetContent(userId);
        }
    }
}
