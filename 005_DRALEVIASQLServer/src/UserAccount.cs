/*
 * Lists a member's account rows in u_UserGradeRelation by U_ID, newest UGR_ID first.
 */
using System.Data;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 会员现金帐户数据访问类（帐户在 u_UserGradeRelation 中）
    /// </summary>
    public class UserAccount : IUserAccount
    {
        public DataTable GetDataTable(long userId)
        {
            return MemberRows.Select("u_UserGradeRelation", "where U_ID=" + userId, "order by UGR_ID desc");
        }
    }
}
