/*
 * Reads a member's cash account as a table straight from a shared data-access object, so callers
 * check the row count rather than null.
 */
using System.Data;
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 会员的现金帐户
    /// </summary>
    public class UserAccount
    {
        private static readonly IUserAccount dal = DataAccess.CreateUserAccount();

        /// <summary>
        /// 会员的现金帐户（UGR_Money 累计、UGR_LeftMoney 余额），没有时无行
        /// </summary>
        public DataTable GetDataTable(long userId)
        {
            return dal.GetDataTable(userId);
        }
    }
}
