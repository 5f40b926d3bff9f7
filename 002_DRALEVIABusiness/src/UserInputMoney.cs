/*
 * Records cash top-ups by passing each record to a shared data-access object; repeated order
 * numbers are handled by the data layer, not here.
 */
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 现金帐户的充值记录
    /// </summary>
    public class UserInputMoney
    {
        private static readonly IUserInputMoney dal = DataAccess.CreateUserInputMoney();

        /// <summary>
        /// 记下一笔充值，返回影响的行数；订单号已记过时返回 -3（同一订单只入帐一次）
        /// </summary>
        public int Insert(UserInputMoneyInfo info)
        {
            return dal.Insert(info);
        }
    }
}
