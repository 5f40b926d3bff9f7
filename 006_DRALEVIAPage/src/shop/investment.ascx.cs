/*
 * Lists the investment entries of the shop named by u_name. It resolves the current module flag,
 * loads that module's settings and its info link list. When the shop user is known, it builds a
 * filter on that user's entries in the module with IBI_Pause=1 and A_IsAudited=1, then counts
 * them. It then sets pagination using one of four URL shapes and loads the current page, newest
 * first, into infolist.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DRALEVIA.Template;
using DRALEVIA.Core;
using DRALEVIA.Business;
using DRALEVIA.Cache;
using DRALEVIA.Configuration;
using DRALEVIA.Model;

namespace DRALEVIA.Page.shop
{
    public class investment : ShopBasePage
    {
        public DataTable infolist = new DataTable();
        public FiltrateKeyWord filtrateKeyWordBLL = new FiltrateKeyWord();
        public ModuleInfo module;
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (XYRequest.GetQueryString("u_name") != "")
            {
                string module_flag = "";
                module_flag = GetCurrentModuleName("investment");
                pageinfo.ModuleFlag = module_flag;
                module = moduleConfig.GetItem(module_flag);
                InitInfoLinkList(module_flag);
                module = moduleConfig.GetItem(module_flag);
                if (shopuserinfo != null)
                {
                    // Single quotes in the module flag are doubled so it stays inside the SQL
                    // string literal, e.g. a'b becomes a''b.
                    string ConditionSql = " U_ID=" + shopuserinfo.userid + " and IBI_Pause=1 and A_IsAudited=1 and ModuleName='" + (module_flag ?? "").Replace("'", "''") + "'";
                    pageinfo.PageIndex = XYRequest.GetInt("pageindex", 1);
                    pageinfo.PageSize = shopConfig.InfoPageSize;
                    // The row count is stored in PageCount, and PageCount is what gets passed to
                    // SetPagination as the total.
                    pageinfo.PageCount = DRALEVIA.Business.Utils.GetTotalRecotd("XYV_InviteBusinessmanInfo", "IBI_ID", ConditionSql);
                    if (config.BogusStatic)
                    {
                        if (config.IsDomain)
                        {
                            SetPagination(pageinfo.PageIndex, "http://" + shopuserinfo.loginname + pageinfo.DomainHost + "/investment", pageinfo.PageCount, pageinfo.PageSize);
                        }
                        else
                        {
                            SetPagination(pageinfo.PageIndex, config.WebURL + "shop/" + shopuserinfo.loginname + "/investment", pageinfo.PageCount, pageinfo.PageSize);
                        }
                    }
                    else
                    {
                        if (config.IsDomain)
                            SetPagination(pageinfo.PageIndex, "http://" + shopuserinfo.loginname + pageinfo.DomainHost + "/investment." + config.Suffix, pageinfo.PageCount, pageinfo.PageSize);
                        else
                            SetPagination(pageinfo.PageIndex, config.WebURL + "shop/investment." + config.Suffix + "?u_name=" + shopuserinfo.loginname,pageinfo.PageCount, pageinfo.PageSize);
                    }
                    // Fetches only the listed IBI columns for the current page, ordered by
                    // IBI_PublishDate descending, using the same condition as the count.
                    infolist = DRALEVIA.Business.Utils.GetPaginationData("XYV_InviteBusinessmanInfo", " IBI_ID,IBI_Title,IBI_HTMLPage,IBI_Description,IBI_PublishDate,S_URL,At_Path,IBI_Content,IBI_Sign ", "IBI_PublishDate", OrderType.Desc, ConditionSql, pageinfo.PageSize, pageinfo.PageIndex);
                }
            }
        }
    }
}
