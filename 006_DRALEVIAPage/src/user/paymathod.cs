/*
 * Lists the site's payment methods, 20 per page, on a GET request. GetPayMathod counts the rows of
 * b_PayMathod, builds paging links from the PageIndex query value, and loads the names and remarks
 * for the current page into infolist.
 */
using System;
using System.Web;
using DRALEVIA.Template;
using DRALEVIA.Core;
using System.Data;
using DRALEVIA.Configuration;
namespace DRALEVIA.Page.user
{
   public class paymathod : UserBasePage
    {
       public DataTable infolist;
       protected override void OnLoad(EventArgs e)
       {
           base.OnLoad(e);
           pageinfo.PageTitle = "充值方式详细";
           pageinfo.OnLoadEvents = "financeinfo();";
           if (!XYRequest.IsPost())
           {
               GetPayMathod();
           }
       }
       public void GetPayMathod()
       {
           pageinfo.PageSize = 20;
           // An empty where clause counts every row.
           pageinfo.TotalRecord = Function.GetRows("b_PayMathod", "PM_ID", "");
           pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
               this.SetPagination(pageinfo.PageIndex, "" + config.WebURL + "user/paymathod." + config.Suffix + "", pageinfo.TotalRecord, pageinfo.PageSize);
           infolist = Function.GetPages(pageinfo.PageSize, pageinfo.PageIndex, "", "", " b_PayMathod ", "PM_Name,PM_Remark", "PM_ID");
       }
    }
}
