/*
 * Looks up a member's current grade relation by user id through one data-access object created on
 * first use of the class.
 */
using DRALEVIA.Model;
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 会员所在等级与期限
    /// </summary>
    public class UserGradeRelation
    {
        private static readonly IUserGradeRelation dal = DataAccess.CreateUserGradeRelation();

        /// <summary>
        /// 会员当前的等级关系，没有时为 null
        /// </summary>
        public UserGradeRelationInfo GetItem(long userId)
        {
            return dal.GetItem(userId);
        }
    }
}
