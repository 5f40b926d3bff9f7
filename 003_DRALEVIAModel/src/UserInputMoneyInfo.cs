/*
 * Carries one cash-account top-up: member, amount, payment method, the handling administrator, and
 * for online payments the platform name and its order number. All strings start empty rather than
 * null.
 */
namespace DRALEVIA.Model
{
    /// <summary>
    /// 现金帐户的充值记录（u_UserInputMoney）；在线支付的记录带支付平台的订单号
    /// </summary>
    public class UserInputMoneyInfo
    {
        public long U_ID { get; set; }
        public decimal IM_Count { get; set; }
        /// <summary>充值方式（b_PayMathod），在线支付为 -1</summary>
        public int PM_ID { get; set; }
        public int FT_ID { get; set; }
        /// <summary>经办的管理员，在线支付为 -1</summary>
        public int UM_ID { get; set; }
        public string OrderID { get; set; } = "";
        /// <summary>支付平台：Alipay、Chinabank、99Bill</summary>
        public string PlatformFlag { get; set; } = "";
    }
}
