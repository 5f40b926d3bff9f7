/*
 * Reads a member's grade relation from u_UserGradeRelation and maps only the newest row, the one
 * with the highest UGR_ID, into a UserGradeRelationInfo.
 */
using System;
using System.Data;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 会员等级关系数据访问类（u_UserGradeRelation）
    /// </summary>
    public class UserGradeRelation : IUserGradeRelation
    {
        /// <summary>
        /// 取会员最近的等级关系，没有时为 null
        /// </summary>
        public UserGradeRelationInfo GetItem(long userId)
        {
            // Sorting by UGR_ID descending puts the latest relation first, so a member with
            // several relations gets only Rows[0].
            DataTable dt = MemberRows.Select("u_UserGradeRelation", "where U_ID=" + userId, "order by UGR_ID desc");
            if (dt.Rows.Count == 0)
                return null;
            DataRow row = dt.Rows[0];
            UserGradeRelationInfo info = new UserGradeRelationInfo();
            info.U_ID = userId;
            info.UG_ID = MemberRows.Int(row, "UG_ID");
            info.U_BeginTime = Convert.ToDateTime(row["U_BeginTime"]);
            // A NULL end time is kept as null instead of being passed to Convert.ToDateTime.
            info.U_EndTime = row["U_EndTime"] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(row["U_EndTime"]);
            return info;
        }
    }
}
