/*
 * Builds a shop's paged product list. OnLoad reads typeid and keyword from the query string and
 * loads the offer module. When the shop owner is known, it limits the where clause to that user's
 * approved supply rows whose SD_Flag is among the module's sell ids. It fetches one page from
 * XYV_Supply into infolist, stores the total reported back, then builds pagination links shaped by
 * BogusStatic (path-style URLs) and IsDomain (per-shop host). GetInfoImgHref maps a row id to its
 * i_supply image link.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DRALEVIA.Configuration;
using DRALEVIA.Core;

namespace DRALEVIA.Page.shop
{
    public class product : ShopBasePage
    {
        # region
        public DataTable infolist = new DataTable();
        protected ModuleInfo module;


        #endregion

        protected override void OnLoad(EventArgs e)
        {

            base.OnLoad(e);

            string cmid = XYRequest.GetQueryString("typeid");
            string keyword = XYRequest.GetQueryString("keyword");
            module = moduleConfig.GetItem("offer");
            if (shopuserinfo != null)
            {
                this.pageinfo.PageIndex = XYRequest.GetQueryInt("pageindex", 1);

                string strWhere = " U_ID=" + shopuserinfo.userid + " and SD_IsSupply=1 and AuditingState=1 and SD_Flag in (" + module.SellIDs + ") and moduleName='offer' " ;
                // Both an empty value and 0 mean all categories; any other value goes through
                // MyConvert.GetInt32 before it is added to the clause.
                if (cmid != "" && cmid != "0")
                {
                    strWhere += " and companyproducttypeid =" + MyConvert.GetInt32(cmid);
                }
                if (keyword != "")
                {
                    // Single quotes are doubled so a keyword such as O'Neil stays inside the
                    // quoted LIKE pattern.
                    strWhere += " and SD_Title like '%" + keyword.Replace("'", "''") + "%'";
                }

                this.pageinfo.PageSize = shopConfig.ProductPageSize;
                int totalRecords = 0;

                // The column aliases give the template shared names such as infoId and addtime;
                // the total matching count comes back through the out parameter totalRecords.
                infolist = DRALEVIA.Business.Utils.GetPaginationData("XYV_Supply", "SD_ID", " SD_ID as infoId,SD_Title as infoTitle,SD_HTMLPage as HtmlPage,IsHasImage,SD_Flag as infoFlag,moduleName,SD_PublishDate as addtime"
                              , "SD_PublishDate desc", strWhere, pageinfo.PageSize, pageinfo.PageIndex, out totalRecords) as DataTable;

                this.pageinfo.TotalRecord = totalRecords;

                // For example, with BogusStatic on, IsDomain off, login name abc, typeid 5 and
                // keyword pen, the base link is WebURL + shop/abc/product-5-pen.
                if (config.BogusStatic)
                {
                    if (config.IsDomain)
                        this.SetPagination(this.pageinfo.PageIndex, "http://" + shopuserinfo.loginname + pageinfo.DomainHost + "/product-" + cmid + "-" + keyword + "", this.pageinfo.TotalRecord, this.pageinfo.PageSize);
                    else
                        this.SetPagination(this.pageinfo.PageIndex, "" + config.WebURL + "shop/" + shopuserinfo.loginname + "/product-" + cmid + "-" + keyword + "", this.pageinfo.TotalRecord, this.pageinfo.PageSize);
                }
                else
                {
                    if (config.IsDomain)
                        this.SetPagination(this.pageinfo.PageIndex, "http://" + shopuserinfo.loginname + pageinfo.DomainHost + "/product." + config.Suffix + "?typeid=" + cmid + "&keyword=" + keyword + "", this.pageinfo.TotalRecord, this.pageinfo.PageSize);
                    else
                        this.SetPagination(this.pageinfo.PageIndex, "" + config.WebURL + "shop/product." + config.Suffix + "?u_name=" + shopuserinfo.loginname + "&typeid=" + cmid + "&keyword=" + keyword + "", this.pageinfo.TotalRecord, this.pageinfo.PageSize);
                }
            }
        }

        /// <summary>
        /// 获取信息图片链接
        /// <param name="strInfoId">信息ID</param>
        /// </summary>
        protected string GetInfoImgHref(string strInfoId)
        {
            long tmpId = DRALEVIA.Core.MyConvert.GetInt64(strInfoId);
            return GetInfoImgHref("i_supply", tmpId);
        }
    }
}
