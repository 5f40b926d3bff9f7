/*
 * Decides whether a member may read a charged news item and lets them pay. It reads the item's
 * grade and prices and the payment record through IChargeNews, and the member's grade through
 * UserReg.
 */
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 收费资讯：每篇收费资讯的查看权限与所需金额（n_ChargeNews），会员付费的记录（n_ChargeNewsPay）
    /// </summary>
    public class ChargeNews
    {
        private static readonly IChargeNews dal = DataAccess.CreateChargeNews();

        /// <summary>
        /// 会员能否查看资讯。consumeWebMoney、consumeMoney 返回查看所需的虚拟货币与现金。
        /// 返回：-1 参数错误；-3 收费资讯而未登录；-2 会员等级低于查看权限（最低的等级编号，0 为所有会员）；
        /// 1 已付费；0 未付费（所需金额都为 0 时即免费资讯，可直接查看）
        /// </summary>
        public int GetIsCharged(long userId, long newsId, out int consumeWebMoney, out int consumeMoney)
        {
            consumeWebMoney = 0;
            consumeMoney = 0;
            if (newsId <= 0)
                return -1;
            short visitPopedom;
            // When no charge settings come back, the method returns 0 before any login check.
            if (!dal.GetCharge(newsId, out visitPopedom, out consumeWebMoney, out consumeMoney))
                return 0;
            // A userId of zero or below counts as not logged in and gives -3 without a database
            // read.
            UserRegInfo user = userId > 0 ? new UserReg().GetItem(userId) : null;
            if (user == null)
                return -3;
            // Grade numbers are compared directly; for example, a member of grade 1 on an item
            // with visitPopedom 2 gets -2.
            if (user.GradeId < visitPopedom)
                return -2;
            return dal.IsPaid(userId, newsId) ? 1 : 0;
        }

        /// <summary>
        /// 会员为收费资讯付费：从虚拟币与现金帐户扣除所需金额（记为消费）并存付费记录，已付过的不再扣款。
        /// 返回：0 已付费；-1 余额不足；-2 不是收费资讯
        /// </summary>
        public int Pay(long userId, long newsId)
        {
            return dal.Pay(userId, newsId);
        }
    }
}
