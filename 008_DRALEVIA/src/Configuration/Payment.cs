namespace DRALEVIA.Configuration
{
    /// <summary>
    /// 在线支付设置：config/payment.config
    /// </summary>
    public class Payment : ConfigFile<Payment>
    {
        /// <summary>支付宝</summary>
        public PaymentItem AlipayInfo { get; set; } = new PaymentItem();
        /// <summary>网银在线</summary>
        public PaymentItem ChinaBankInfo { get; set; } = new PaymentItem();
        /// <summary>快钱</summary>
        public PaymentItem __99BillInfo { get; set; } = new PaymentItem();
    }

    /// <summary>
    /// 一个支付接口
    /// </summary>
    public class PaymentItem
    {
        public bool IsEnabled { get; set; }
        /// <summary>密钥（网银在线）</summary>
        public string Key { get; set; } = "";
        /// <summary>商户密钥（快钱）</summary>
        public string Merchant_Key { get; set; } = "";
    }
}
