/*
 * Holds a company member's profile as properties, with the account nested as a UserRegInfo created
 * on construction, so RegInfo is non-null on a new instance. A second set of column-style names
 * maps onto the same storage: those properties read and write the main properties, or
 * RegInfo.Email, rather than keeping copies. Strings start empty, Sex starts true and SupplyOrBuy
 * starts at 1.
 */
namespace DRALEVIA.Model
{
    /// <summary>
    /// 企业会员资料（u_userinfo）及其帐号（RegInfo）。UI_、Area_ 开头的属性是同一数据的列名写法。
    /// </summary>
    public class UserInfo
    {
        /// <summary>
        /// Member id; 0 until assigned.
        /// </summary>
        public long UserId { get; set; }
        /// <summary>公司名称</summary>
        public string Name { get; set; } = "";
        public string LinkMan { get; set; } = "";
        /// <summary>联系人性别：true 先生</summary>
        public bool Sex { get; set; } = true;
        public string Section { get; set; } = "";
        public string Post { get; set; } = "";
        public string Telephone { get; set; } = "";
        public string Fax { get; set; } = "";
        public string Mobile { get; set; } = "";
        public string IM { get; set; } = "";
        public string Address { get; set; } = "";
        public string Postcode { get; set; } = "";
        public string HomePage { get; set; } = "";
        /// <summary>企业性质</summary>
        public string Character { get; set; } = "";
        public string License { get; set; } = "";
        public string Synopsis { get; set; } = "";
        public int AreaId { get; set; }
        /// <summary>注册地区</summary>
        public int RegAreaId { get; set; }
        /// <summary>公司类别（u_UserType）</summary>
        public long UserTypeId { get; set; }
        /// <summary>所属行业，逗号分隔</summary>
        public string TradeIds { get; set; } = "";
        /// <summary>1 供应 2 求购 3 两者</summary>
        public int SupplyOrBuy { get; set; } = 1;
        /// <summary>经营模式</summary>
        public string Mode { get; set; } = "";
        /// <summary>
        /// Decimal, so capital amounts stay exact; the currency text is kept separately in
        /// MoneyType.
        /// </summary>
        public decimal RegisteredCapital { get; set; }
        public string MoneyType { get; set; } = "";
        public int RegYear { get; set; }
        public string BusinessAddress { get; set; } = "";
        public string EmployeeTotal { get; set; } = "";
        public string SupplyPro { get; set; } = "";
        public string BuyPro { get; set; } = "";
        public string MainProduct { get; set; } = "";
        /// <summary>会员等级（只读自 u_User）</summary>
        public int UserGradeId { get; set; }
        /// <summary>帐号；Update 时其 Email 一并保存</summary>
        public UserRegInfo RegInfo { get; set; } = new UserRegInfo();
        /// <summary>地区全称，由页面填写</summary>
        public string Area_Name { get; set; } = "";

        public string UI_Name { get { return Name; } set { Name = value; } }
        public string UI_LinkMan { get { return LinkMan; } set { LinkMan = value; } }
        /// <summary>
        /// UI_Area reads and writes Address, not AreaId.
        /// </summary>
        public string UI_Area { get { return Address; } set { Address = value; } }
        /// <summary>
        /// Goes through RegInfo, so replacing RegInfo also changes what this property returns.
        /// </summary>
        public string UI_Email { get { return RegInfo.Email; } set { RegInfo.Email = value; } }
        /// <summary>
        /// Alias of AreaId; RegAreaId is a separate value.
        /// </summary>
        public int Area_ID { get { return AreaId; } set { AreaId = value; } }
    }
}
