/*
 * Records a member's reported bank remittance and adds an amount to both the total and the balance
 * of a member's cash account. Both calls pass straight through to one data-access object shared by
 * all instances.
 */
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 会员的汇款与现金帐户入帐
    /// </summary>
    public class UserRemit
    {
        private static readonly IUserRemit dal = DataAccess.CreateUserRemit();

        /// <summary>
        /// 记下会员报来的一笔银行汇款（待管理员核对后入帐），返回影响的行数
        /// </summary>
        public int Insert(UserRemitInfo info)
        {
            return dal.Insert(info);
        }

        /// <summary>
        /// 会员现金帐户的累计与余额各加 money，返回影响的行数
        /// </summary>
        public int UpdateMoney(long userId, decimal money)
        {
            return dal.UpdateMoney(userId, money);
        }
    }
}
