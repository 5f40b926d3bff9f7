/*
 * Shows the signed-in person's recharge records ten to a page. On a GET, OnLoad passes the user id
 * to GetInputMoney. GetInputMoney counts that user's rows in XYV_AddMoneyInfo, builds pager links
 * back to this page and loads the current page into infolist.
 */
using DRALEVIA.Configuration;
using DRALEVIA.Core;
using System;
using System.Data;

namespace DRALEVIA.Page.person
{
    public class inputmoney : PersonBasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = "充值明细列表";
            pageinfo.OnLoadEvents = "";
            // Postbacks load nothing, so infolist stays null on a POST.
            if (!XYRequest.IsPost())
            {
                GetInputMoney(userinfo.userid);
            }

        }
        /// <summary>
        /// 充值明细列表
        /// </summary>
        /// <param name="U_ID"></param>
        public void GetInputMoney(long U_ID)
        {
            pageinfo.PageSize = 10;
            if (XYRequest.GetQueryString("PageIndex").ToString() != "")
            {
                pageinfo.PageIndex = System.Convert.ToInt32(XYRequest.GetQueryString("PageIndex").ToString());
            }
            else
            {
                pageinfo.PageIndex = 1;
            }
            pageinfo.TotalRecord = Function.GetRows("XYV_AddMoneyInfo", "IM_Id", " where U_Id=" + U_ID);
            pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
            this.SetPagination(pageinfo.PageIndex, "" + config.WebURL + "person/inputmoney." + config.Suffix + "", pageinfo.TotalRecord, pageinfo.PageSize);
            // Rows come oldest first by IM_Time, and IM_Id is the key used for paging.
            infolist = Function.GetPages(pageinfo.PageSize, pageinfo.PageIndex, " where U_Id=" + U_ID, " order by IM_Time asc", "XYV_AddMoneyInfo", " IM_Id,IM_Count,PM_Name,IM_Time ", "IM_Id");
        }

        public DataTable infolist;
        public string ui_name = "";
    }
}
