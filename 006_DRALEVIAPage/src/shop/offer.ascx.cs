/*
 * Lists a shop owner's approved supply items for the current module on the shop front. When u_name
 * is given, it resolves the module name from offer and stores it as the page module flag, then
 * builds the info links. If the shop owner is known, it counts the matching rows, builds pager
 * links whose form depends on the static-URL and domain settings, and fetches one page of rows
 * into infolist.
 */
using System;
using System.Data;
using DRALEVIA.Business;
using DRALEVIA.Configuration;
using DRALEVIA.Core;
using DRALEVIA.Model;

namespace DRALEVIA.Page.shop
{
    /// <summary>
    /// 商铺产品列表
    /// </summary>
    public class offer : ShopBasePage
    {
        /// <summary>
        /// 一些需要调用到方法
        /// </summary>
        public FiltrateKeyWord filtrateKeyWordBLL = new FiltrateKeyWord();
        /// <summary>
        /// 供应信息列表
        /// </summary>
        public DataTable infolist = new DataTable();
        /// <summary>
        /// 供应模块的信息，名称，样式啊，要用到。
        /// </summary>
        protected ModuleInfo module;
        /// <summary>
        /// 页面初始化事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (XYRequest.GetQueryString("u_name") != "")
            {

                string enamestr = "";
                enamestr = GetCurrentModuleName("offer");
                pageinfo.ModuleFlag = enamestr;
                module = moduleConfig.GetItem(enamestr);
                InitInfoLinkList(enamestr);
                module = moduleConfig.GetItem(enamestr);

                if (shopuserinfo != null)
                {
                  
                    // The page number comes from the pageindex query value and defaults to 1.
                    pageinfo.PageIndex = XYRequest.GetInt("pageindex", 1);
                 
                    // Only rows with SD_IsSupply=1 and A_IsAudited=1 that belong to this shop user
                    // and carry the current module name qualify. The same clause feeds both the
                    // count and the page query, so the total and the rows agree.
                    string sqlwhere = " U_ID=" + shopuserinfo.userid + " and SD_IsSupply=1 and A_IsAudited=1 and ModuleName='" + enamestr + "'";
                    pageinfo.PageSize = shopConfig.InfoPageSize;
                    pageinfo.TotalRecord = Business.Utils.GetTotalRecotd(" XYV_Supply ", "SD_ID", sqlwhere);
                    // There are four pager base forms. With BogusStatic, the link is a path ending
                    // in /offer, either on the owner's own host or under shop/ plus the login
                    // name. Otherwise it is a file with the configured suffix, either on the
                    // owner's host or as shop/offer with u_name in the query.
                    if (config.BogusStatic)
                    {
                        if (config.IsDomain)
                        {
                            SetPagination(pageinfo.PageIndex, "http://" + shopuserinfo.loginname + pageinfo.DomainHost + "/offer" , pageinfo.TotalRecord, pageinfo.PageSize);
                        }
                        else
                        {
                            SetPagination(pageinfo.PageIndex, config.WebURL + "shop/" + shopuserinfo.loginname + "/offer", pageinfo.TotalRecord, pageinfo.PageSize);
                        }
                    }
                    else
                    {
                        if (config.IsDomain)
                        {
                            SetPagination(pageinfo.PageIndex, "http://" + shopuserinfo.loginname + pageinfo.DomainHost + "/offer." + config.Suffix, pageinfo.TotalRecord, pageinfo.PageSize);
                        }
                        else
                        {
                            SetPagination(pageinfo.PageIndex, config.WebURL + "shop/offer." + config.Suffix + "?u_name=" + shopuserinfo.loginname, pageinfo.TotalRecord, pageinfo.PageSize);
                        }
                    }
                    // Rows are ordered newest first by publish date, taking PageSize rows for page
                    // PageIndex.
                    infolist = Business.Utils.GetPaginationData("XYV_Supply", "SD_ID,SD_Title,SD_HTMLPage,S_URL,At_Path,SD_Flag,SD_PublishDate,SD_Description ", "SD_PublishDate", OrderType.Desc, sqlwhere, pageinfo.PageSize, pageinfo.PageIndex);

                }
            }
        }
    }
}
