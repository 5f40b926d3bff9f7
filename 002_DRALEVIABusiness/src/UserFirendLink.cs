using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 会员商铺的友情链接
    /// </summary>
    public class UserFirendLink
    {
        private static readonly IFriendLink dal = DataAccess.CreateFriendLink();

        /// <summary>
        /// 删除若干链接（逗号分隔的编号），返回删除的条数
        /// </summary>
        public int Delete(string ids)
        {
            return dal.Delete(ids);
        }

        /// <summary>
        /// 取链接，没有时为 null
        /// </summary>
        public UserFirendLinkinfo GetItem(int linkId)
        {
            return dal.GetItem(linkId);
        }

        /// <summary>
        /// 添加链接，返回添加的条数
        /// </summary>
        public int Insert(UserFirendLinkinfo info)
        {
            return dal.Insert(info);
        }

        /// <summary>
        /// 修改链接（按 LinkId，只改 UserID 本人的），返回修改的条数
        /// </summary>
        public int Update(UserFirendLinkinfo info)
        {
            return dal.Update(info);
        }
    }
}
