/*
 * Lists one shop member's published, audited job postings a page at a time. It acts only on a
 * non-post request that names a shop user and resolves shopuserinfo. It then fills SEO text from
 * the job-list template, counts the matching rows, and builds pagination links in one of four URL
 * styles chosen by the static-URL and domain settings. Finally it loads the requested page into
 * infolist.
 */
using System;
using System.Web;
using DRALEVIA.Configuration;
using DRALEVIA.Core;
using DRALEVIA.Template;
using System.Data;
using DRALEVIA.Business;
using DRALEVIA.Model;

namespace DRALEVIA.Page.shop
{
    /// <summary>
    /// 显示企业招聘信息列表
    /// </summary>
    public class joblist : ShopBasePage
    {
        /// <summary>
        /// Starts as an empty table so the template still has a table to bind to when the load
        /// conditions fail.
        /// </summary>
        public DataTable infolist=new DataTable();
        public FiltrateKeyWord filtrateKeyWordBLL = new FiltrateKeyWord();
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!pageinfo.IsPost && XYRequest.GetQueryString("u_name") != "" && this.shopuserinfo != null)
            {

                pageinfo.PageIndex = XYRequest.GetQueryInt("pageindex", 1);
                SEOInfo seoInfo = SEO.GetListPageSEO("job");
                this.seo.Robots = true;
                if (seoInfo != null)
                {
                    this.seo.Title = this.shopuserinfo.unitname;
                    // Title becomes the unit name, an underscore, then the template with {keyword}
                    // replaced: unit "Foo" and template "{keyword} jobs" give "Foo_Foo jobs".
                    this.seo.Title += "_"+seoInfo.Title.Replace("{keyword}", this.shopuserinfo.unitname);
                    this.seo.Description = seoInfo.Description.Replace("{keyword}", this.shopuserinfo.unitname);
                    this.seo.Keywords = seoInfo.Keywords.Replace("{keyword}", this.shopuserinfo.unitname);
                }
                // The same filter feeds both the row count and the page query, so the totals and
                // the shown rows agree.
                string where = " A_IsAudited=1 and EI_Puach=1 and U_ID=" + this.shopuserinfo.userid;

                this.pageinfo.PageSize = shopConfig.JobPageSize;
                this.pageinfo.TotalRecord = Business.Utils.GetTotalRecotd("XYV_Engageinfo", "EI_ID", where);
                // Domain mode puts the login name in the host (loginname + DomainHost); otherwise
                // the shop path or the u_name query carries it.
                if (config.BogusStatic)
                {
                    if (config.IsDomain)
                    {
                        this.SetPagination(pageinfo.PageIndex, @"http://" + this.shopuserinfo.loginname + pageinfo.DomainHost + "/joblist", pageinfo.TotalRecord, pageinfo.PageSize);
                    }                      
                    else
                    {
                        this.SetPagination(pageinfo.PageIndex, config.WebURL+"shop/" +this.shopuserinfo.loginname+ "/joblist", pageinfo.TotalRecord, pageinfo.PageSize);
                    }
                }
                else
                {
                    if (config.IsDomain)
                    {
                        this.SetPagination(pageinfo.PageIndex, "http://" +this.shopuserinfo.loginname+ pageinfo.DomainHost + "/joblist." + config.Suffix , pageinfo.TotalRecord, pageinfo.PageSize);

                    }
                    else
                    {
                        this.SetPagination(pageinfo.PageIndex, config.WebURL + "shop/joblist." + config.Suffix + "?u_name="+ this.shopuserinfo.loginname, pageinfo.TotalRecord, pageinfo.PageSize); 
                    
                    }
                }

                infolist = Business.Utils.GetPaginationData("XYV_Engageinfo", " * ", "EI_AddDate", OrderType.Desc, where, pageinfo.PageSize, pageinfo.PageIndex);
            }
        }
    }
}
