using System.Data;
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 企业会员资料
    /// </summary>
    public class UserInfo
    {
        private static readonly IUserInfo dal = DataAccess.CreateUserInfo();

        /// <summary>
        /// 更新资料，帐号（RegInfo）的邮箱一并更新
        /// </summary>
        public int Update(DRALEVIA.Model.UserInfo info)
        {
            return dal.Update(info);
        }

        /// <summary>
        /// 取企业资料及其帐号，没有时为 null
        /// </summary>
        public DRALEVIA.Model.UserInfo GetItem(long userId)
        {
            return dal.GetItem(userId);
        }

        /// <summary>
        /// 企业会员在 xyv_userinfo 中的行（资料、帐号、类别名 UT_Type、审核状态）
        /// </summary>
        public DataTable GetDataTable(long userId)
        {
            return dal.GetDataTable(userId);
        }
    }
}
