/*
 * Checks administrator permissions by reading the role's comma-separated permission codes and
 * looking for one matching code.
 */
using System;
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 管理员角色：角色的权限是后台页面所查的权限代码（如 b_log、i_ShowType）
    /// </summary>
    public class Role
    {
        private static readonly IRole dal = DataAccess.CreateRole();

        /// <summary>
        /// 管理员所属角色是否有权限 popedom
        /// </summary>
        public bool HasPopedom(int adminId, string popedom)
        {
            // Each code is trimmed and compared ordinally ignoring case, so "b_log, I_ShowType"
            // grants "i_showtype".
            return Array.Exists(dal.GetPopedom(adminId).Split(','), code => code.Trim().Equals(popedom, StringComparison.OrdinalIgnoreCase));
        }
    }
}
