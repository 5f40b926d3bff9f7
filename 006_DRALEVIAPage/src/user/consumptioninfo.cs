/*
 * Lists the signed-in member's account consumption records, twenty per page, with the highest
 * AC_ID first. Data is loaded only on non-POST requests, so infolist stays null after a postback.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DRALEVIA.Cache;
using DRALEVIA.Configuration;
using DRALEVIA.Template;
using DRALEVIA.Business;
using DRALEVIA.Page;
using DRALEVIA.Core;
using DRALEVIA.Model;


namespace DRALEVIA.Page.user
{
    public class consumptioninfo : UserBasePage
    {
        public DataTable infolist;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = "现金消费信息列表";
            pageinfo.OnLoadEvents = "financeinfo();";
            if (XYRequest.IsPost() == false)
            {
                BindData();
            }
        }

        public void BindData()
        {
            pageinfo.PageSize = 20;
            // The same filter feeds both the count and the page query, so the pager total matches
            // the rows listed.
            string strWhere = " U_Id=" + userinfo.userid;
            pageinfo.TotalRecord = Business.Utils.GetTotalRecotd("u_AccountConsumptionInfo", "AC_ID", strWhere);
            // Falls back to page 1 when PageIndex is absent.
            pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
            this.SetPagination(pageinfo.PageIndex, "" + config.WebURL + "user/consumptioninfo." + config.Suffix + "", pageinfo.TotalRecord, pageinfo.PageSize);
            // AC_Count is multiplied by -1 in the query, so a stored -30 is listed as 30.
            infolist = Business.Utils.GetPaginationData("u_AccountConsumptionInfo", "AC_ID,U_ID,AC_Count*-1 as AC_Count,AC_Time,AC_Explain", "AC_ID", DRALEVIA.Model.OrderType.Desc, strWhere, pageinfo.PageSize, pageinfo.PageIndex);
        }
    }

}
