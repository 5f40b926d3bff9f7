/*
 * Holds one member's invoice request: member, invoice title, amount, product and content, the
 * recipient's name, address and postcode, and an integer flag. All strings start empty rather than
 * null.
 */
namespace DRALEVIA.Model
{
    /// <summary>
    /// 会员的发票申请（u_Invoice）
    /// </summary>
    public class UserInvoiceInfo
    {
        public long U_ID { get; set; }
        /// <summary>发票抬头</summary>
        public string I_Title { get; set; } = "";
        public decimal I_Money { get; set; }
        public string I_Product { get; set; } = "";
        public string I_Content { get; set; } = "";
        /// <summary>收件人</summary>
        public string I_Name { get; set; } = "";
        public string I_Address { get; set; } = "";
        public string I_PostCode { get; set; } = "";
        public int I_IsFlag { get; set; }
    }
}
