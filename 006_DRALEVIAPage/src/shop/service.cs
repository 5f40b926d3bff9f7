/*
 * Lists a shop owner's service entries for the module resolved from "service". When u_name is in
 * the query and the owner is known, it fetches one page of that owner's entries with S_Pause '1'
 * and AuditingState 1, newest first. Links to other pages take one of four shapes depending on the
 * static-URL and per-user-domain settings. The one-argument GetInfoImgHref parses an id and passes
 * it to the base overload with the service table name.
 */
using System;
using DRALEVIA.Page;
using DRALEVIA.Core;
using DRALEVIA.Label;
using DRALEVIA.Business;
using System.Data;
using DRALEVIA.Configuration;

namespace DRALEVIA.Page.shop
{
    public class service : ShopBasePage
    {
        protected ModuleInfo module;
        public DataTable infolist = new DataTable();
        public FiltrateKeyWord filtrateKeyWordBLL = new FiltrateKeyWord();
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (XYRequest.GetQueryString("u_name") != "")
            {
                string moduleName = "";
                moduleName = GetCurrentModuleName("service");
                // The resolved module name also tags the page through ModuleFlag.
                pageinfo.ModuleFlag = moduleName;

                module = moduleConfig.GetItem(moduleName);
                InitInfoLinkList(moduleName);
                module = moduleConfig.GetItem(moduleName);
                if (shopuserinfo != null)
                {
                    pageinfo.PageIndex = XYRequest.GetInt("pageindex", 1);
                    pageinfo.PageSize = shopConfig.InfoPageSize;
                    // moduleName goes into the filter inside quotes, tying the list to the current
                    // module.
                    string strWhere = " U_ID=" + shopuserinfo.userid + " and S_Pause='1' and AuditingState=1 and moduleName='" + moduleName + "'";
                    int recTotal = 0;
                    // Columns are aliased to generic names (infoID, infotitle, htmlpage, details,
                    // addtime, infoflag) so the template can read them by those names.
                    infolist = DRALEVIA.Business.Utils.GetPaginationData("XYV_ServiceInfo", "S_ID", " S_ID as infoID,S_Title as infotitle,S_HTMLPage as htmlpage,S_Content as details,S_Addtime as addtime,IsHasImage,S_Flag as infoflag", "S_Addtime desc", strWhere, pageinfo.PageSize, pageinfo.PageIndex, out recTotal);
                    pageinfo.TotalRecord = recTotal;
                    if (config.BogusStatic)
                    {
                        if (config.IsDomain)
                            SetPagination(pageinfo.PageIndex, "http://" + shopuserinfo.loginname + pageinfo.DomainHost + "/service", pageinfo.TotalRecord, pageinfo.PageSize);
                        else
                            SetPagination(pageinfo.PageIndex, config.WebURL + "shop/" + shopuserinfo.loginname + "/service", pageinfo.TotalRecord, pageinfo.PageSize);
                    }
                    else
                    {
                        // Dynamic links either add the suffix to the subdomain path or pass the
                        // login name as ?u_name= on the shared shop page.
                        if (config.IsDomain)
                            SetPagination(pageinfo.PageIndex, "http://" + shopuserinfo.loginname + pageinfo.DomainHost + "/service." + config.Suffix, pageinfo.TotalRecord, pageinfo.PageSize);
                        else
                            SetPagination(pageinfo.PageIndex, config.WebURL + "shop/service." + config.Suffix + "?u_name=" + shopuserinfo.loginname, pageinfo.TotalRecord, pageinfo.PageSize);
                    }
                }
            }

        }
        protected string GetInfoImgHref(string strInfoId)
        {
            // MyConvert.GetInt64 turns the string id into a number, e.g. "15" gives 15.
            long infoId = MyConvert.GetInt64(strInfoId);
            return GetInfoImgHref("i_serviceinfo", infoId);
        }
    }
}
