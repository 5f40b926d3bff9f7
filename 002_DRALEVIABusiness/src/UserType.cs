/*
 * Looks up a company category by id through a data-access object that is created once and shared
 * by all instances; a missing category gives null.
 */
using DRALEVIA.Model;
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 公司类别
    /// </summary>
    public class UserType
    {
        private static readonly IUserType dal = DataAccess.CreateUserType();

        /// <summary>
        /// 取类别，没有时为 null
        /// </summary>
        public UserTypeInfo GetItem(long id)
        {
            return dal.GetItem(id);
        }
    }
}
