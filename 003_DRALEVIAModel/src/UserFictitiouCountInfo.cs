/*
 * One account row with decimal totals so amounts stay exact; both totals start at 0 until they are
 * read from the row.
 */
namespace DRALEVIA.Model
{
    /// <summary>
    /// 会员的虚拟币帐户（u_UserFictitiouCount）
    /// </summary>
    public class UserFictitiouCountInfo
    {
        public long C_ID { get; set; }
        public long U_ID { get; set; }
        /// <summary>累计虚拟币</summary>
        public decimal C_SumMoney { get; set; }
        /// <summary>余额</summary>
        public decimal C_LeftMoney { get; set; }
    }
}
