/*
 * Loads a member grade's name and small and large icon names from u_UserGrade by UG_ID.
 */
using System.Data;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 会员等级数据访问类（u_UserGrade）
    /// </summary>
    public class UserGrade : IUserGrade
    {
        /// <summary>
        /// 取等级，没有时为 null
        /// </summary>
        public UserGradeInfo GetItem(int gradeId)
        {
            // A missing grade yields null; UG_ID is filled from the argument.
            DataRow row = MemberRows.First("u_UserGrade", "where UG_ID=" + gradeId);
            if (row == null)
                return null;
            UserGradeInfo info = new UserGradeInfo();
            info.UG_ID = gradeId;
            info.UG_Name = MemberRows.Str(row, "UG_Name");
            info.UG_SmallIconName = MemberRows.Str(row, "UG_SmallIconName");
            info.UG_BigIconName = MemberRows.Str(row, "UG_BigIconName");
            return info;
        }
    }
}
