/*
 * Lists the approved brands of the shop named by the u_name query value, paged by the shop's
 * configured brand page size. Data loads only when u_name is present and the base page has
 * resolved shopuserinfo; otherwise infolist stays an empty table. The pagination base URL follows
 * four forms, picked from two settings: pseudo-static paths versus real file names, and per-shop
 * subdomains versus paths under the main site.
 */
using System;
using System.Data;
using System.Web;
using System.Drawing.Imaging;
using DRALEVIA.Core;
using DRALEVIA.Model;
using DRALEVIA.Cache;
using DRALEVIA.Business;
using DRALEVIA.Configuration;
using DRALEVIA.Template;

namespace DRALEVIA.Page.shop
{
	/// <summary>
	/// 品牌中心页面类
	/// </summary>
    public class brandlist : ShopBasePage
    {
        public FiltrateKeyWord filtrateKeyWordBLL = new FiltrateKeyWord();
        public DataTable infolist = new DataTable();
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Both conditions are needed because the filter and every URL below read shopuserinfo.
            if(XYRequest.GetQueryString("u_name")!=""&&shopuserinfo!=null)
            {
                this.pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
                this.pageinfo.PageSize = this.shopConfig.BrandPageSize;
                // Limits rows to the shop owner's brands that have passed audit, and this same
                // filter is used for both the count and the page data.
                string w = " U_ID=" + shopuserinfo.userid + " and  A_IsAudited=1 ";
                this.pageinfo.TotalRecord = DRALEVIA.Business.Utils.GetTotalRecotd("XYV_Barnd", "B_ID", w);
                // BogusStatic picks extensionless paths; IsDomain puts the login name in front of
                // DomainHost as a subdomain instead of using the shop/ path or u_name query.
                if (config.BogusStatic)
                {
                    if (config.IsDomain)
                    {
                        this.SetPagination(this.pageinfo.PageIndex,"http://"+shopuserinfo.loginname+pageinfo.DomainHost+"/brandlist", this.pageinfo.TotalRecord, this.pageinfo.PageSize);
                    }
                    else
                    {
                        this.SetPagination(this.pageinfo.PageIndex, config.WebURL+"shop/" + shopuserinfo.loginname + "/brandlist", this.pageinfo.TotalRecord, this.pageinfo.PageSize);
                    }
                }
                else
                {
                    if (config.IsDomain)
                    {
                        this.SetPagination(this.pageinfo.PageIndex,"http://"+shopuserinfo.loginname+pageinfo.DomainHost+"/brandlist."+config.Suffix, this.pageinfo.TotalRecord, this.pageinfo.PageSize);
                    }
                    else
                    {
                        this.SetPagination(this.pageinfo.PageIndex, this.config.WebURL + "shop/brandlist." + this.config.Suffix + "?u_name="+shopuserinfo.loginname, this.pageinfo.TotalRecord, this.pageinfo.PageSize);
                    }
                }
                // Returns the selected columns for the current page, newest first by descending
                // B_ID.
                infolist = DRALEVIA.Business.Utils.GetPaginationData("XYV_Barnd", " B_ID,B_Type,B_HtmlPage,B_ClickNum,Addtime,At_Path,B_Remark,S_URL", "B_ID", OrderType.DESC, w, pageinfo.PageSize, pageinfo.PageIndex);
            }
        }
    }
}
