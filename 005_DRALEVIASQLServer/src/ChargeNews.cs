/*
 * Answers questions about one paid news item. GetCharge reads the view permission and the two
 * prices from n_ChargeNews, IsPaid looks for a payment row by the user in n_ChargeNewsPay, and Pay
 * runs the stored procedure XYP_PayChargeNews with the same two ids.
 */
using System.Data;
using System.Data.SqlClient;
using DRALEVIA.Core.Data;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 收费资讯数据访问类：n_ChargeNews 每篇收费资讯一行，n_ChargeNewsPay 每次付费一行
    /// </summary>
    public class ChargeNews : IChargeNews
    {
        /// <summary>
        /// 资讯的查看权限与所需金额；不是收费资讯时返回 false
        /// </summary>
        public bool GetCharge(long newsId, out short visitPopedom, out int consumeWebMoney, out int consumeMoney)
        {
            // The out values are set to zero first, so a caller still gets 0 permission and 0 cost
            // when false is returned.
            visitPopedom = 0;
            consumeWebMoney = 0;
            consumeMoney = 0;
            // newsId is a long, so the where text it builds holds only a number.
            DataRow row = MemberRows.First("n_ChargeNews", "where NS_ID=" + newsId);
            if (row == null)
                return false;
            // The permission is read as an int and narrowed to short.
            visitPopedom = (short)MemberRows.Int(row, "CN_VisitPopedom");
            consumeWebMoney = MemberRows.Int(row, "CN_ConsumeWebMoney");
            consumeMoney = MemberRows.Int(row, "CN_ConsumeMoney");
            return true;
        }

        public bool IsPaid(long userId, long newsId)
        {
            DataTable dt = SqlHelper.ExecuteTable(CommandType.Text, "select CP_ID from n_ChargeNewsPay where U_ID=@U_ID and NS_ID=@NS_ID",
                new SqlParameter("@U_ID", userId), new SqlParameter("@NS_ID", newsId));
            // Any matching row counts as paid, so several payment rows act the same as one.
            return dt.Rows.Count > 0;
        }

        /// <summary>
        /// 会员为收费资讯付费（XYP_PayChargeNews）：0 已付费，-1 余额不足，-2 不是收费资讯
        /// </summary>
        public int Pay(long userId, long newsId)
        {
            // Whatever KeywordTimes.Run returns for the procedure call is passed back unchanged.
            return KeywordTimes.Run("XYP_PayChargeNews", new SqlParameter("@U_ID", userId), new SqlParameter("@NS_ID", newsId));
        }
    }
}
