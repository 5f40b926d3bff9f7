/*
 * Records which companies' contacts a member has viewed, forwarding insert, update and lookup by
 * user id to a shared data-access object.
 */
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 会员已查看过联系方式的公司
    /// </summary>
    public class UserData
    {
        private static readonly IUserData dal = DataAccess.CreateUserData();

        /// <summary>
        /// The model type is fully qualified because this business class has the same name,
        /// UserData.
        /// </summary>
        public int Insert(DRALEVIA.Model.UserData info)
        {
            return dal.Insert(info);
        }

        public int Update(DRALEVIA.Model.UserData info)
        {
            return dal.Update(info);
        }

        /// <summary>
        /// 没有记录时为 null
        /// </summary>
        public DRALEVIA.Model.UserData GetItem(long userId)
        {
            return dal.GetItem(userId);
        }
    }
}
