/*
 * Submits a member's invoice request by forwarding it unchanged to a data-access object shared by
 * all instances.
 */
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 会员的发票申请
    /// </summary>
    public class UserInvoice
    {
        private static readonly IUserInvoice dal = DataAccess.CreateUserInvoice();

        /// <summary>
        /// 提交发票申请，返回影响的行数
        /// </summary>
        public int Insert(UserInvoiceInfo info)
        {
            return dal.Insert(info);
        }
    }
}
