/*
 * Lists a shop's supply entries for the current machining-type module, page by page. OnLoad
 * resolves the module name, records it on pageinfo, and loads the module config and link list.
 * Then, for a resolved shop owner, it counts matching rows in XYV_Demand and builds pagination
 * links whose shape depends on the static-URL and per-shop-domain settings. Finally it fetches the
 * current page of rows into infolist.
 */
using System;
using System.Web;

using DRALEVIA.Configuration;
using DRALEVIA.Template;
using DRALEVIA.Core;
using System.Data;
using DRALEVIA.Business;
using DRALEVIA.Model;

namespace DRALEVIA.Page.shop
{
    /// <summary>
    /// 代采供需信息
    /// </summary>
    public class machining : ShopBasePage
    {
        // 关键词过滤类
        public FiltrateKeyWord filtrateKeyWordBLL = new DRALEVIA.Business.FiltrateKeyWord();
        /// <summary>
        /// Module settings for the resolved module name; this is not set until OnLoad runs with a
        /// u_name value.
        /// </summary>
        public ModuleInfo module;
        public DataTable infolist = new DataTable();

        #region 页面加载
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            //注销用户则不显示
            if (XYRequest.GetQueryString("u_name") != "")
            {
                string modulename = "";
                modulename = this.GetCurrentModuleName("machining");
                pageinfo.ModuleFlag = modulename;
                module = moduleConfig.GetItem(modulename);
                this.InitInfoLinkList(modulename);
                module = moduleConfig.GetItem(modulename);

                //用户判定
                if (shopuserinfo != null)
                {
                    //分页参数
                    pageinfo.PageIndex = XYRequest.GetInt("pageindex", 1);
                    // Page size comes from the shop configuration, not from the request.
                    pageinfo.PageSize = shopConfig.InfoPageSize;
                    //where条件
                    string StrWhere = " U_ID=" + shopuserinfo.userid + " and SD_IsSupply=1 and A_IsAudited=1 and moduleName='" + pageinfo.ModuleFlag + "'";
                    pageinfo.PageCount = DRALEVIA.Business.Utils.GetTotalRecotd("XYV_Demand", "SD_ID", StrWhere);
                    //分页
                    if (config.BogusStatic)
                    {
                        if (config.IsDomain)
                        {
                            this.SetPagination(pageinfo.PageIndex, "http://" + shopuserinfo.loginname + pageinfo.DomainHost + "/machining", pageinfo.PageCount, pageinfo.PageSize);
                        }
                        else
                        {
                            this.SetPagination(pageinfo.PageIndex, config.WebURL + "shop/" + shopuserinfo.loginname + "/machining", pageinfo.PageCount, pageinfo.PageSize);
                        }

                    }
                    else
                    {
                        if (config.IsDomain)
                            this.SetPagination(pageinfo.PageIndex, "http://" + shopuserinfo.loginname + pageinfo.DomainHost + "/machining." + config.Suffix, pageinfo.PageCount, pageinfo.PageSize);
                        else
                            this.SetPagination(pageinfo.PageIndex, config.WebURL + "shop/machining." + config.Suffix + "?u_name=" + shopuserinfo.loginname, pageinfo.PageCount, pageinfo.PageSize);
                    }
                    //取出数据库的信息
                    infolist = DRALEVIA.Business.Utils.GetPaginationData("XYV_Demand", " SD_ID,SD_Title,SD_HTMLPage,SD_Description,SD_PublishDate,S_URL,At_Path,SD_Flag  ", "SD_PublishDate", OrderType.Desc, StrWhere, pageinfo.PageSize, pageinfo.PageIndex);
                }
            }
        }
        #endregion
    }
}
