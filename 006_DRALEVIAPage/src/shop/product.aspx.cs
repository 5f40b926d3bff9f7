/*
 * Lists a shop owner's supply offers for the storefront. It runs only when a u_name query value is
 * present and shopuserinfo is not null. It counts the matching rows in the XYV_Supply view, builds
 * pager links in one of four URL shapes, and then loads the requested page of rows into infolist
 * for the markup. The count and the page query use the same condition string, so the total and the
 * rows come from the same filter.
 */
using System.Data;
using DRALEVIA.Business;
using DRALEVIA.Configuration;
using DRALEVIA.Core;
using DRALEVIA.Model;

namespace DRALEVIA.Page.shop
{
    public partial class product : ShopBasePage
    {
        public product()
        {
        }
        /// <summary>
        /// Starts as an empty table so the markup can still bind it when no u_name is given and no
        /// query runs.
        /// </summary>
        public DataTable infolist = new DataTable();
        /// <summary>
        /// Set to the offer module entry only when u_name is present; its SellIDs value supplies
        /// the SD_Flag list in the filter.
        /// </summary>
        protected ModuleInfo module;

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);

            if (XYRequest.GetQueryString("u_name") != "")
            {
                this.module = this.moduleConfig.GetItem("offer");
                // When shopuserinfo is null the whole listing is skipped and infolist stays empty.
                if ((this.shopuserinfo != null))
                {
                    this.pageinfo.PageIndex = XYRequest.GetInt("pageindex", 1);
                    // Keeps only this owner's supplied, audited rows whose SD_Flag is one of the
                    // comma-separated IDs in the offer module's SellIDs.
                    string condition = " U_ID=" + this.shopuserinfo.userid + " and SD_IsSupply=1 and A_IsAudited=1 and SD_Flag in (" + this.module.SellIDs + ") and moduleName='offer' ";
                    this.pageinfo.PageSize = this.shopConfig.ProductPageSize;
                    this.pageinfo.TotalRecord = DRALEVIA.Business.Utils.GetTotalRecotd(" XYV_Supply ", "SD_ID", condition);
                    if (this.config.BogusStatic)
                    {
                        if (this.config.IsDomain)
                            this.SetPagination(this.pageinfo.PageIndex, "http://" + this.shopuserinfo.loginname + this.pageinfo.DomainHost + "/product", this.pageinfo.TotalRecord, this.pageinfo.PageSize);
                        else
                            this.SetPagination(this.pageinfo.PageIndex, this.config.WebURL + "shop/" + this.shopuserinfo.loginname + "/product", this.pageinfo.TotalRecord, this.pageinfo.PageSize);
                    }
                    else if (this.config.IsDomain)
                        this.SetPagination(this.pageinfo.PageIndex, "http://" + this.shopuserinfo.loginname + this.pageinfo.DomainHost + "/product." + this.config.Suffix + "", this.pageinfo.TotalRecord, this.pageinfo.PageSize);
                    else
                        this.SetPagination(this.pageinfo.PageIndex, "" + this.config.WebURL + "shop/product." + this.config.Suffix + "?u_name=" + this.shopuserinfo.loginname, this.pageinfo.TotalRecord, this.pageinfo.PageSize);
                    // Rows are sorted newest first by SD_PublishDate, and the page index is the
                    // pageindex value read above, which defaults to 1.
                    this.infolist = DRALEVIA.Business.Utils.GetPaginationData("XYV_Supply", " SD_ID,SD_Title,SD_HTMLPage,S_URL,At_Path,SD_Flag,moduleName ", "SD_PublishDate", OrderType.DESC, condition, this.pageinfo.PageSize, this.pageinfo.PageIndex);
                }
            }
        }
    }
}
