/*
 * One member's grade assignment; U_BeginTime defaults to DateTime.MinValue, and U_EndTime defaults
 * to null, the unlimited case.
 */
using System;

namespace DRALEVIA.Model
{
    /// <summary>
    /// 会员所在等级及其期限（u_UserGradeRelation），U_EndTime 为 null 表示不限期
    /// </summary>
    public class UserGradeRelationInfo
    {
        public long U_ID { get; set; }
        public int UG_ID { get; set; }
        public DateTime U_BeginTime { get; set; }
        public DateTime? U_EndTime { get; set; }
    }
}
