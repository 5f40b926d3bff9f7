using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;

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
    }
}
