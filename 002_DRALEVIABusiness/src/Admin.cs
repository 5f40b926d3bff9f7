/*
 * Business wrapper for administrator login that hashes the password before handing it to the
 * IAdmin data layer.
 */
using DRALEVIA.Configuration;
using DRALEVIA.Core;
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 后台管理员
    /// </summary>
    public class Admin
    {
        private static readonly IAdmin dal = DataAccess.CreateAdmin();

        /// <summary>
        /// 管理员登录：用户名与密码（明文，与会员密码一样以 MD5 比较）相符时返回管理员编号，否则返回 0
        /// </summary>
        public int Login(string name, string password)
        {
            // Null name and password become empty strings, so neither the hash nor the lookup
            // receives null.
            return dal.Login(name ?? "", SecurityUtil.MD5(password ?? "", Security.Instance.Md5value));
        }
    }
}
