/*
 * Holds one bank remittance reported by a member: remitter name, phone and e-mail, the time (the
 * clock at construction unless set), payee, amount, both accounts and the bank.
 */
using System;

namespace DRALEVIA.Model
{
    /// <summary>
    /// 会员报来的银行汇款（u_UserRemit）
    /// </summary>
    public class UserRemitInfo
    {
        public long U_ID { get; set; }
        /// <summary>汇款人</summary>
        public string R_Name { get; set; } = "";
        public string R_Tephone { get; set; } = "";
        public string R_Email { get; set; } = "";
        public DateTime R_Time { get; set; } = DateTime.Now;
        /// <summary>收款人</summary>
        public string R_RName { get; set; } = "";
        public decimal R_Money { get; set; }
        /// <summary>汇款帐号</summary>
        public string R_Account { get; set; } = "";
        /// <summary>收款帐号</summary>
        public string R_CAccount { get; set; } = "";
        public string R_Bank { get; set; } = "";
    }
}
