/*
 * Shows the current user's virtual-account consumption records as a paged list of 10 per page,
 * newest first. On a non-post request, OnLoad calls Fictitioucountlist, which counts the user's
 * rows for the pager and loads one page into infolist.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DRALEVIA.Core;

namespace DRALEVIA.Page.user
{
    /// <summary>
    /// 虚拟账户消费明细列表
    /// </summary>
    public class fictitiouconsumptioninfo : UserBasePage
    {
        /// <summary>
        /// Holds the current page of rows; it is only filled on non-post requests and stays null
        /// otherwise.
        /// </summary>
        public DataTable infolist;

        /// <summary>
        /// 页面装载时触发
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = "虚拟账户消费明细列表";
            pageinfo.OnLoadEvents = "financeinfo();";
            if (!XYRequest.IsPost())
            {
                // Both the count and the page query filter on this user ID.
                Fictitioucountlist(userinfo.userid);
            }
        }
        /// <summary>
        /// 获取出虚拟账户表中数据
        /// </summary>
        /// <param name="U_ID">当前用户ID</param>
        public void Fictitioucountlist(long U_ID)
        {
            pageinfo.PageSize=10;
            if (XYRequest.GetQueryString("PageIndex").ToString() != "")
            {
                pageinfo.PageIndex = Convert.ToInt32(XYRequest.GetQueryString("PageIndex").ToString());
            }
            else {
                pageinfo.PageIndex = 1;
            }
            pageinfo.TotalRecord = DRALEVIA.Core.Function.GetRows("XYV_FictitiouConsumptionlist", "FC_ID", " where U_ID=" + U_ID);
            // The page index used for the pager and the fetch comes from this call, falling back
            // to 1.
            pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
            // The pager links point to this page.
            SetPagination(pageinfo.PageIndex, "" + config.WebURL + "user/fictitiouconsumptioninfo." + config.Suffix + "", pageinfo.TotalRecord, pageinfo.PageSize);
            // Fetches only this user's rows for the current page, sorted by FC_Time descending.
            infolist = DRALEVIA.Core.Function.GetPages(pageinfo.PageSize, pageinfo.PageIndex, " where U_ID=" + U_ID + "", " order by FC_Time desc", "XYV_FictitiouConsumptionlist", "*", "FC_ID");
        }
    }
}
