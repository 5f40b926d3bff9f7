/*
 * Holds the settings for three online payment gateways, read from payment.config. Each is a
 * PaymentItem with an on switch, a gateway address and credentials. A section left out of the file
 * keeps its initializer, an empty, disabled item.
 */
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
        /// <summary>
        /// Defaults to false, so a gateway stays off unless the file enables it.
        /// </summary>
        public bool IsEnabled { get; set; }
        /// <summary>支付网关的地址</summary>
        public string Gateway { get; set; } = "";
        /// <summary>商户号（支付宝合作者身份、网银在线商户编号、快钱人民币网关帐号）</summary>
        public string Partner { get; set; } = "";
        /// <summary>密钥（支付宝、网银在线）</summary>
        public string Key { get; set; } = "";
        /// <summary>商户密钥（快钱）</summary>
        public string Merchant_Key { get; set; } = "";
    }
}
