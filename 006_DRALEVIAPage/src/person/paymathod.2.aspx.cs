/*
 * On GET requests, lists every recharge method in b_PayMathod, twenty per page. The total row
 * count drives the pagination links to person/paymathod. infolist receives the PM_Name and
 * PM_Remark columns of the requested page, with no filter and no explicit order.
 */
using System;
using DRALEVIA.Core;
using System.Data;
using DRALEVIA.Configuration;

namespace DRALEVIA.Page.person
{
    public class paymathod : PersonBasePage
    {

        protected override void OnLoad(EventArgs e)
        {

            base.OnLoad(e);
            pageinfo.PageTitle = "充值方式详细";
            pageinfo.OnLoadEvents = "";
            if (!XYRequest.IsPost())
            {
                GetPayMathod();      
            }
        }
        /// <summary>
        /// 获取充值方式列表
        /// </summary>
        public void GetPayMathod()
        {
            pageinfo.PageSize = 20;

            pageinfo.TotalRecord = Function.GetRows("b_PayMathod", "PM_ID", "");

            // Taken from the PageIndex query value, defaulting to 1.
            pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
            SetPagination(pageinfo.PageIndex, config.WebURL + "person/paymathod." + config.Suffix + "", pageinfo.TotalRecord, pageinfo.PageSize);
            infolist = Function.GetPages(pageinfo.PageSize, pageinfo.PageIndex, "", "", " b_PayMathod ", "PM_Name,PM_Remark", "PM_ID");
        }

        public DataTable infolist;

        public string ui_name = "";
    }
}
