/*
 * Holds one member account with its grade permissions. Each U_-style property and UG_ID reads and
 * writes the same value as its plain-named twin, so mapping code may fill either set. RegDate is
 * stamped with the clock when the object is built. The audit state starts at Wait, and
 * GradePopedomInfo starts as an empty permission object.
 */
using System;

namespace DRALEVIA.Model
{
    /// <summary>
    /// 会员帐号（u_User）。U_ 开头的属性是同一数据的列名写法。
    /// </summary>
    public class UserRegInfo
    {
        public long UserId { get; set; }
        public string LoginName { get; set; } = "";
        /// <summary>密码的MD5值</summary>
        public string Password { get; set; } = "";
        public string Question { get; set; } = "";
        public string Answer { get; set; } = "";
        public string Email { get; set; } = "";
        public DateTime RegDate { get; set; } = DateTime.Now;
        /// <summary>true 企业会员，false 个人会员</summary>
        public bool Type { get; set; }
        public int GradeId { get; set; }
        /// <summary>帐号审核状态（pl_Auditing 中 u_User 的行）</summary>
        public AuditingState AuditingState { get; set; } = AuditingState.Wait;
        /// <summary>商铺模板名</summary>
        public string TemplateName { get; set; } = "";
        /// <summary>资料完善度（百分数）</summary>
        public int PerfectPercent { get; set; }
        /// <summary>会员等级的权限</summary>
        public UserGradePopedomInfo GradePopedomInfo { get; set; } = new UserGradePopedomInfo();

        public long U_ID { get { return UserId; } set { UserId = value; } }
        public string U_Name { get { return LoginName; } set { LoginName = value; } }
        public DateTime U_RegDate { get { return RegDate; } set { RegDate = value; } }
        public int UG_ID { get { return GradeId; } set { GradeId = value; } }
        public string U_TempName { get { return TemplateName; } set { TemplateName = value; } }
        /// <summary>
        /// Reads through GradePopedomInfo, so it throws if that property has been set to null. It
        /// has no setter, so shop permission can only be changed on the permission object.
        /// </summary>
        public bool UGP_IsShop { get { return GradePopedomInfo.UGP_IsShop; } }
    }
}
