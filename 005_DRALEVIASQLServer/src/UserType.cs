/*
 * Reads one company category from u_UserType by UT_ID into a UserTypeInfo, returning null when no
 * row exists.
 */
using System.Data;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 公司类别数据访问类（u_UserType）
    /// </summary>
    public class UserType : IUserType
    {
        /// <summary>
        /// 取类别，没有时为 null
        /// </summary>
        public UserTypeInfo GetItem(long id)
        {
            DataRow row = MemberRows.First("u_UserType", "where UT_ID=" + id);
            if (row == null)
                return null;
            UserTypeInfo info = new UserTypeInfo();
            // UT_ID is taken from the argument, since the row was selected by that value.
            info.UT_ID = id;
            info.UT_Type = MemberRows.Str(row, "UT_Type");
            info.UT_PID = MemberRows.Long(row, "UT_PID");
            return info;
        }
    }
}
