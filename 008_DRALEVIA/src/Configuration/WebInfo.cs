/*
 * Site-wide settings read and written as XML by ConfigFile<WebInfo>. Its public read-write
 * properties become elements, and an element missing from the file keeps the initializer value.
 * Strings therefore start as "" and the captcha list as an empty list, never null. The two methods
 * are lookups: one checks whether a form needs a captcha, the other turns WebDomain into a
 * subdomain address.
 */
using System;
using System.Collections.Generic;

namespace DRALEVIA.Configuration
{
    /// <summary>
    /// 网站配置文件：config/webinfo.config
    /// </summary>
    public class WebInfo : ConfigFile<WebInfo>
    {
        #region 网站
        /// <summary>网站名称</summary>
        public string WebName { get; set; } = "";
        /// <summary>网站地址，以"/"结尾，如 http://127.0.0.1:8080/</summary>
        public string WebDomain { get; set; } = "";
        /// <summary>动态页后缀，如 aspx</summary>
        public string WebSuffix { get; set; } = "";
        /// <summary>生成的静态页后缀，如 html</summary>
        public string StaticPageSuffix { get; set; } = "";
        /// <summary>是否伪静态</summary>
        public bool IsBogusStatic { get; set; }
        /// <summary>会员是否使用二级域名</summary>
        public bool IsDomain { get; set; }
        /// <summary>资讯频道是否使用二级域名</summary>
        public bool IsNewsDomain { get; set; }
        /// <summary>游客能否查看联系方式</summary>
        public bool IsGuestLookLinkInfo { get; set; }
        /// <summary>相关资讯条数（0为不显示）</summary>
        public int AboutNewsNum { get; set; }
        /// <summary>相关信息条数</summary>
        public int AboutInfoNum { get; set; }
        /// <summary>快捷留言条数</summary>
        public int SystemMessageNumber { get; set; }
        /// <summary>异常资讯的颜色样式</summary>
        public string AnomalyNewsStyle { get; set; } = "";
        /// <summary>展会信息默认有效天数</summary>
        public int BusinessSetTime { get; set; }
        #endregion

        #region 注册与审核
        /// <summary>是否开放注册</summary>
        public bool IsRegister { get; set; }
        /// <summary>注册是否需邮件激活</summary>
        public bool IsRegisterEmail { get; set; }
        /// <summary>会员审核方式</summary>
        public bool UserRegisterAuditingType { get; set; }
        /// <summary>发布信息的审核方式</summary>
        public bool InsertInfoAuditingType { get; set; }
        /// <summary>修改信息的审核方式</summary>
        public bool EditInfoAuditingType { get; set; }
        /// <summary>信息审核后是否发邮件</summary>
        public bool IsAuditingInfoEmail { get; set; }
        /// <summary>信息审核后是否发站内消息</summary>
        public bool IsAuditingInfoMessage { get; set; }
        public string AuditingInfoMessageTitle { get; set; } = "";
        public string AuditingUserMessageContent { get; set; } = "";
        /// <summary>启用验证码的表单</summary>
        public List<ValidateCodeItem> ValidateCodeItems { get; set; } = new List<ValidateCodeItem>();
        #endregion

        #region 虚拟币与竞价
        /// <summary>虚拟币名称</summary>
        public string WebMoneyName { get; set; } = "";
        /// <summary>注册赠送虚拟币</summary>
        public decimal UserDefaultWebMoney { get; set; }
        /// <summary>登录赠送虚拟币</summary>
        public decimal LoginAddWebMoney { get; set; }
        /// <summary>发布信息赠送虚拟币</summary>
        public decimal IssueInfoAddWebMoney { get; set; }
        /// <summary>刷新信息赠送虚拟币</summary>
        public decimal RefreshInfoAddWebMoney { get; set; }
        /// <summary>竞价货币：true 为人民币（元），false 为虚拟币</summary>
        public bool BidMoneyType { get; set; }
        /// <summary>关键字搜索量的默认比例</summary>
        public int BidKeyWordDefaultPercent { get; set; }
        public bool IsBidEmail { get; set; }
        public bool IsBidMessage { get; set; }
        public string BidMessageTitle { get; set; } = "";
        public string BidMessageContent { get; set; } = "";
        #endregion

        /// <summary>
        /// 表单是否启用验证码
        /// </summary>
        public bool IsEnabledValidateCode(ValidateCodeItem item)
        {
            // An empty list means no form asks for a captcha, and a value listed twice changes
            // nothing.
            return ValidateCodeItems.Contains(item);
        }

        /// <summary>
        /// 二级域名地址：网站地址的主机名（去掉 www.）前加 domainName，如 http://news.example.com/
        /// </summary>
        public string GetSubDomain(string domainName)
        {
            // new Uri throws UriFormatException when WebDomain is empty or not absolute, so the
            // setting must be a full address.
            Uri uri = new Uri(WebDomain);
            string host = uri.Authority.StartsWith("www.") ? uri.Authority.Substring(4) : uri.Authority;
            return uri.Scheme + "://" + domainName + "." + host + "/";
        }
    }

    /// <summary>
    /// 使用验证码的表单
    /// </summary>
    public enum ValidateCodeItem
    {
        /// <summary>
        /// XmlSerializer writes enum values by name, so renaming a member makes existing config
        /// entries fail to read; adding one does not.
        /// </summary>
        Register,
        User_Reg,
        Info,
        InfoPost,
        FrontSubInfo,
        News,
        /// <summary>
        /// The config file holds this name exactly as written here.
        /// </summary>
        资讯投稿,
        UserFeedback,
        /// <summary>给信息发布者、商铺留言</summary>
        Message
    }
}
