/*
 * Builds the page state for a member's shop. OnLoad finds the owner from the u_name query value,
 * and only when that member exists and its Type flag is true does it fill shopuserinfo from the
 * registration record, the announcement, the banner and the company record. The other helpers read
 * shopuserinfo.userid or loginname, so they rely on OnLoad having found an owner. InitInfoLinkList
 * returns when shopuserinfo is null, while GetProductTypes and GetFirendLinks do not check.
 * GetCurrentModuleName and InitInfoLinkList both use moduleConfig to keep the current module under
 * one parent module.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using DRALEVIA.Business;
using DRALEVIA.Configuration;
using DRALEVIA.Core;
using DRALEVIA.Model;
using DRALEVIA.Template;

namespace DRALEVIA.Page
{
    /// <summary>
    /// 会员商铺页面基类：商铺的主人由地址参数 u_name（登录名）指定
    /// </summary>
    public class ShopBasePage : ForeBasePage
    {
        /// <summary>商铺所属的企业会员，u_name 不存在时为 null</summary>
        protected ShopUserInfo shopuserinfo;
        protected ShopConfig shopConfig = ShopConfig.Instance;
        /// <summary>点击统计的信息类别与编号</summary>
        protected string infotype = "";
        protected string infoid = "";
        /// <summary>同一上级模块的各模块链接（InitInfoLinkList）</summary>
        public string infolinklist = "";

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Only the host part of WebDomain is used, so the scheme, port and path are ignored.
            string host = new Uri(webInfo.WebDomain).Host;
            pageinfo.DomainHost = "." + (host.StartsWith("www.") ? host.Substring(4) : host);
            UserRegInfo reg = new UserReg().GetItem(XYRequest.GetQueryString("u_name"));
            // A missing member, or one whose Type is false, leaves shopuserinfo null, so the page
            // has no shop owner.
            if (reg == null || !reg.Type)
                return;
            shopuserinfo = new ShopUserInfo();
            shopuserinfo.userid = reg.UserId;
            shopuserinfo.loginname = reg.LoginName;
            shopuserinfo.gradeid = reg.GradeId;
            shopuserinfo.infoperfectpercent = reg.PerfectPercent;
            shopuserinfo.tempname = reg.TemplateName;
            shopuserinfo.announce = new UserAnnounce().GetContent(reg.UserId);
            shopuserinfo.banner = Attachment.GetInfoDefaultImgHref(AttachmentItem.UserBanner, reg.UserId);
            // When no company record exists, unitname and synopsis keep their "" defaults.
            DRALEVIA.Model.UserInfo company = new DRALEVIA.Business.UserInfo().GetItem(reg.UserId);
            if (company != null)
            {
                shopuserinfo.unitname = company.Name;
                shopuserinfo.synopsis = company.Synopsis;
            }
        }

        /// <summary>
        /// 商铺的公司产品分类（XY_CompanyProductType 的行），商铺模板的分类栏
        /// </summary>
        protected DataTable GetProductTypes()
        {
            // userid is a long, so the where clause is joined from a number and not from request
            // text.
            return Function.GetDataTable(" where UserId=" + shopuserinfo.userid, " order by ID", "XY_CompanyProductType");
        }

        /// <summary>
        /// 商铺的友情链接（XY_UserFirendLink 的行），商铺模板的链接栏
        /// </summary>
        protected DataTable GetFirendLinks()
        {
            return Function.GetDataTable(" where UserID=" + shopuserinfo.userid, " order by LinkId", "XY_UserFirendLink");
        }

        /// <summary>
        /// 地址参数 ename 所指的、属于 parentModule 的模块，没有时为 parentModule
        /// </summary>
        protected string GetCurrentModuleName(string parentModule)
        {
            ModuleInfo m = moduleConfig.GetItem(XYRequest.GetQueryString("ename"));
            // Suppose ename is "productlist", whose PEName is "product", and the call passes
            // "product": the result is "productlist". An unknown ename, or one under another
            // parent, gives parentModule back.
            return m != null && (m.EName == parentModule || m.PEName == parentModule) ? m.EName : parentModule;
        }

        /// <summary>
        /// 与 moduleName 同属一个上级模块的各模块在本商铺中的链接，写入 infolinklist
        /// </summary>
        protected void InitInfoLinkList(string moduleName)
        {
            ModuleInfo current = moduleConfig.GetItem(moduleName);
            if (current == null || shopuserinfo == null)
                return;
            // A top-level module (empty PEName) is its own parent, so the list holds that module
            // and its direct children.
            string parent = current.PEName == "" ? current.EName : current.PEName;
            StringBuilder sb = new StringBuilder();
            // Modules whose State is false are left out; the others are linked in ModuleItems
            // order.
            foreach (ModuleInfo m in moduleConfig.ModuleItems)
                if (m.State && (m.EName == parent || m.PEName == parent))
                    sb.Append("<a href=\"").Append(HttpUtility.HtmlAttributeEncode(config.WebURL + "shop/" + parent + "." + config.Suffix
                        + "?u_name=" + HttpUtility.UrlEncode(shopuserinfo.loginname) + "&ename=" + m.EName)).Append("\">").Append(m.CName).Append("</a> ");
            infolinklist = sb.ToString();
        }
    }
}
