/*
 * Lists one shop owner's published supply offers, one page at a time. It runs only when the u_name
 * query value is present. It sets the current module and the link list, then, if the shop owner
 * was resolved, loads a page of that owner's approved supply entries for the module, newest first,
 * and builds the pagination links. The shape of those links depends on two settings:
 * static-looking paths or query strings, and per-user subdomains or a /shop/ path.
 */
namespace DRALEVIA.Page.shop
{
    using System;
    using System.Data;
    using DRALEVIA.Business;
    using DRALEVIA.Configuration;
    using DRALEVIA.Core;
    using DRALEVIA.Model;
    using DRALEVIA.Template;

    public class offer : ShopBasePage
    {
        /// <summary>
        /// Settings of the current module, looked up by the name GetCurrentModuleName returns for
        /// "offer".
        /// </summary>
        protected ModuleInfo module;
        public FiltrateKeyWord filtrateKeyWordBLL = new FiltrateKeyWord();
        public DataTable infolist = new DataTable();

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Without u_name nothing past the base load runs, so infolist stays an empty table.
            if (XYRequest.GetQueryString("u_name") != "")
            {
                string currentModuleName = this.GetCurrentModuleName("offer");
                this.pageinfo.ModuleFlag = currentModuleName;
                this.module = this.moduleConfig.GetItem(currentModuleName);
                this.InitInfoLinkList(currentModuleName);
                this.module = this.moduleConfig.GetItem(currentModuleName);
                if (this.shopuserinfo != null)
                {
                    base.pageinfo.PageIndex = XYRequest.GetInt("pageindex", 1);
                    // The filter keeps the owner's rows with SD_IsSupply '1', AuditingState 1 and
                    // the current module name.
                    string condition = " U_ID=" + this.shopuserinfo.userid + " and SD_IsSupply='1' and AuditingState=1 and ModuleName='" + currentModuleName + "'";
                    base.pageinfo.PageSize = this.shopConfig.InfoPageSize;
                    int totalCount = 0;
                    // Columns are renamed, such as SD_ID to infoId, for the template; totalCount
                    // returns the full number of matches, which the pager uses.
                    this.infolist = DRALEVIA.Business.Utils.GetPaginationData("XYV_Supply", "SD_ID", "SD_ID as infoId,SD_Title as infoTitle,SD_HTMLPage as htmlpage,IsHasImage,SD_Flag as infoFlag,SD_PublishDate as addtime,SD_Description as details", "SD_PublishDate desc", condition, base.pageinfo.PageSize, base.pageinfo.PageIndex, out totalCount);
                    base.pageinfo.TotalRecord = totalCount;
                    if (this.config.BogusStatic)
                    {
                        if (this.config.IsDomain)
                        {
                            this.SetPagination(base.pageinfo.PageIndex, "http://" + this.shopuserinfo.loginname + base.pageinfo.DomainHost + "/offer", base.pageinfo.TotalRecord, base.pageinfo.PageSize);
                        }
                        else
                        {
                            this.SetPagination(base.pageinfo.PageIndex, this.config.WebURL + "shop/" + this.shopuserinfo.loginname + "/offer", base.pageinfo.TotalRecord, base.pageinfo.PageSize);
                        }
                    }
                    else if (this.config.IsDomain)
                    {
                        this.SetPagination(base.pageinfo.PageIndex, "http://" + this.shopuserinfo.loginname + base.pageinfo.DomainHost + "/offer." + this.config.Suffix, this.pageinfo.TotalRecord, this.pageinfo.PageSize);
                    }
                    else
                    {
                        this.SetPagination(base.pageinfo.PageIndex, this.config.WebURL + "shop/offer." + this.config.Suffix + "?u_name=" + this.shopuserinfo.loginname, this.pageinfo.TotalRecord, this.pageinfo.PageSize);
                    }
                }
            }
        }

        /// <summary>
        /// Converts the string id to long and asks the base overload for the i_supply image link.
        /// </summary>
        protected string GetInfoImgHref(string strInfoId)
        {
            long userId = MyConvert.GetInt64(strInfoId);
            return this.GetInfoImgHref("i_supply", userId);
        }
    }
}
