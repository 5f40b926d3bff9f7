/*
 * When the query string carries u_name, shows one shop owner's investment listings, page by page.
 * The module name is resolved from "investment" and the info links are set up for it. If the base
 * page found the shop user, infolist receives that user's approved, unpaused items of the module,
 * newest first. The pagination links follow the site's URL mode.
 */
using System;
using System.Web;
using DRALEVIA.Core;
using System.Data;
using DRALEVIA.Configuration;
using DRALEVIA.Business;

namespace DRALEVIA.Page.shop
{
    public class investment : ShopBasePage
    {
        public Business.FiltrateKeyWord filtrateKeyWordBLL = new DRALEVIA.Business.FiltrateKeyWord();
        public DataTable infolist = new DataTable();
        public ModuleInfo module;
        protected override void OnLoad(EventArgs e)
        {

            base.OnLoad(e);

            if (XYRequest.GetQueryString("u_name") != "")
            {

                string ModuleName = "";
                ModuleName = GetCurrentModuleName("investment");
                pageinfo.ModuleFlag = ModuleName;
                module = moduleConfig.GetItem(ModuleName);
                InitInfoLinkList(ModuleName);

                module = moduleConfig.GetItem(ModuleName);

                if (shopuserinfo != null)
                {
                    //----------数据列表---------
                    string Condition = " U_ID=" + shopuserinfo.userid + " and IBI_Pause='1' and AuditingState=1 and ModuleName='" + ModuleName + "'";
                    pageinfo.PageIndex = XYRequest.GetInt("pageindex", 1);
                    pageinfo.PageSize = shopConfig.InfoPageSize; //每页显示的记录条数
                    int TotalRecord = 0;
                    // Columns are aliased to generic names (infoId, infoTitle, htmlPage, addtime,
                    // details, infoFlag) for the markup. The total row count comes back through
                    // the out parameter.
                    infolist = DRALEVIA.Business.Utils.GetPaginationData("XYV_InviteBusinessmanInfo", "IBI_ID", " IBI_ID as infoId,IBI_Title as infoTitle,IBI_HTMLPage as htmlPage,IBI_PublishDate as addtime,IsHasImage,IBI_Content as details,IBI_Sign as infoFlag", "IBI_PublishDate desc", Condition, pageinfo.PageSize, pageinfo.PageIndex, out TotalRecord);
                    pageinfo.TotalRecord = TotalRecord;
                    // There are four link shapes. With BogusStatic the path ends in "/investment";
                    // otherwise it ends in "investment." plus the suffix. With IsDomain the host
                    // is loginname followed by DomainHost; otherwise the link is WebURL plus
                    // "shop/", and in the non-static form the login name goes in the u_name query
                    // value.
                    if (config.BogusStatic)
                    {
                        if (config.IsDomain)
                            SetPagination(pageinfo.PageIndex, "http://" + shopuserinfo.loginname + pageinfo.DomainHost + "/investment", pageinfo.PageCount, pageinfo.PageSize);
                        else
                            SetPagination(pageinfo.PageIndex, config.WebURL + "shop/" + shopuserinfo.loginname + "/investment", pageinfo.PageCount, pageinfo.PageSize);
                    }
                    else
                    {
                        if (config.IsDomain)
                            SetPagination(pageinfo.PageIndex, "http://" + shopuserinfo.loginname + pageinfo.DomainHost + "/investment." + config.Suffix, pageinfo.PageCount, pageinfo.PageSize);
                        else
                            SetPagination(pageinfo.PageIndex, config.WebURL + "shop/" + "investment." + config.Suffix + "?u_name=" + shopuserinfo.loginname + "", pageinfo.PageCount, pageinfo.PageSize);
                    }
                }
            }
        }

        /// <summary>
        /// Converts the id with MyConvert.GetInt64 and asks the base overload for the image link of
        /// that row in i_invitebusinessmaninfo.
        /// </summary>
        protected string GetInfoImgHref(string strInfoId)
        {
            long InfoId = MyConvert.GetInt64(strInfoId);
            return GetInfoImgHref("i_invitebusinessmaninfo", InfoId);

        }


    }
}
