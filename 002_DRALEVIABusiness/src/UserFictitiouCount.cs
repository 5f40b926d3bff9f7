/*
 * Reads and changes a member's virtual currency balance through a shared data-access object.
 * Adding and deducting go to separate data-layer methods, AddMoney and DeductMoney.
 */
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 会员的虚拟币帐户
    /// </summary>
    public class UserFictitiouCount
    {
        private static readonly IUserFictitiouCount dal = DataAccess.CreateUserFictitiouCount();

        /// <summary>
        /// 会员的虚拟币帐户，没有时为 null
        /// </summary>
        public UserFictitiouCountInfo GetItem(long userId)
        {
            return dal.GetItem(userId);
        }

        /// <summary>
        /// 给会员加虚拟币（如发布信息的奖励）
        /// </summary>
        public void UpdateUserFictitiouCount(long userId, decimal money)
        {
            // Despite the Update name, this only adds to the balance by calling AddMoney.
            dal.AddMoney(userId, money);
        }

        /// <summary>
        /// 扣除会员的虚拟币（如信息审核不通过的处罚）
        /// </summary>
        public void DeductUserUUFictitiouCount(long userId, decimal money)
        {
            dal.DeductMoney(userId, money);
        }
    }
}
