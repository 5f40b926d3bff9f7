/*
 * Looks up a member grade by id through one data-access object, created when the class is first
 * used and shared by every instance.
 */
using DRALEVIA.Model;
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 会员等级
    /// </summary>
    public class UserGrade
    {
        private static readonly IUserGrade dal = DataAccess.CreateUserGread();

        /// <summary>
        /// 取等级，没有时为 null
        /// </summary>
        public UserGradeInfo GetItem(int gradeId)
        {
            return dal.GetItem(gradeId);
        }
    }
}
