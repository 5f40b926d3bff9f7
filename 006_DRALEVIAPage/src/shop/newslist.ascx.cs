/*
 * Lists the news items of the shop named by u_name, but only when that shop user is found. It
 * filters XYV_UserNews on the user's id and counts the matching rows into TotalRecord. It then
 * sets pagination with one of four URL shapes, based on the path-style and own-domain settings,
 * and loads the current page, highest N_ID first, into infolist.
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
    public class newslist : ShopBasePage
    {
        public DataTable infolist = new DataTable();
        public FiltrateKeyWord filtrateKeyWordBLL = new FiltrateKeyWord();
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (XYRequest.GetQueryString("u_name") != "" && shopuserinfo != null)
            {
                pageinfo.PageIndex = XYRequest.GetQueryInt("pageindex", 1);
                // The only filter is the numeric user id, so every news row of this shop user is
                // listed.
                string sqlWhere = " U_ID=" + shopuserinfo.userid;                
                pageinfo.PageSize = shopConfig.NewsPageSize;
                pageinfo.TotalRecord = DRALEVIA.Business.Utils.GetTotalRecotd(" XYV_UserNews ", "N_ID", sqlWhere);

                // Path-style links end in "/newslist", either on the user's own host or under
                // shop/loginname. Otherwise they use the suffixed page, with u_name passed in the
                // query when no own domain is used.
                if (config.BogusStatic)
                {
                    if (config.IsDomain)
                    {
                        SetPagination(pageinfo.PageIndex, "http://" + shopuserinfo.loginname + pageinfo.DomainHost + "/newslist", pageinfo.TotalRecord, pageinfo.PageSize);  
                    }
                    else
                    {
                        SetPagination(pageinfo.PageIndex, config.WebURL + "shop/" + shopuserinfo.loginname + "/newslist", pageinfo.TotalRecord, pageinfo.PageSize);
                    }
                }
                else
                {
                    if (config.IsDomain)
                        SetPagination(pageinfo.PageIndex, "http://" + shopuserinfo.loginname + pageinfo.DomainHost + "/newslist." + config.Suffix, pageinfo.TotalRecord, pageinfo.PageSize);
                    else
                        SetPagination(pageinfo.PageIndex, config.WebURL + "shop/newslist." + config.Suffix + "?u_name=" + shopuserinfo.loginname, pageinfo.TotalRecord, pageinfo.PageSize);
                }

                // Selects all columns of XYV_UserNews for the current page, ordered by N_ID
                // descending, with the same condition as the count.
                infolist = DRALEVIA.Business.Utils.GetPaginationData("XYV_UserNews", "*", "N_ID", OrderType.Desc, sqlWhere, pageinfo.PageSize, pageinfo.PageIndex);   
            }
        }
    }
}
