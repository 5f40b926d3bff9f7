/*
 * Lists a user's virtual-account consumption records, ten per page, newest first by FC_Time; on
 * non-post requests it counts the user's rows, sets pagination and loads the current page into
 * infolist.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Data;
using DRALEVIA.Configuration;
using DRALEVIA.Template;
using DRALEVIA.Core;
using DRALEVIA.Label;
namespace DRALEVIA.Page.user
{
    /// <summary>
    /// 获取虚拟账户消费列表
    /// </summary>
    public class fictitiouconsumptioninfo : UserBasePage
    {
        public DataTable infolist;
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.pageinfo.PageTitle = "虚拟账户消费明细列表";
            this.pageinfo.OnLoadEvents = "financeinfo();";
            if (!XYRequest.IsPost())
            {
                Fictitioucountlist(this.userinfo.userid);

            }

        }
        public void Fictitioucountlist(long U_ID)
        {
            this.pageinfo.PageSize = 10;
            if (XYRequest.GetQueryString("PageIndex").ToString() != "")
            {

                // A non-numeric PageIndex makes Convert.ToInt32 throw here.
                this.pageinfo.PageIndex = Convert.ToInt32(XYRequest.GetQueryString("PageIndex").ToString());
            }
            else
            {
                this.pageinfo.PageIndex = 1;
            }
            // The count and the page query use the same U_ID filter on the same view.
            this.pageinfo.TotalRecord = Function.GetRows("XYV_FictitiouConsumptionlist", "FC_ID", " where U_ID=" + U_ID + "");
            // This reassignment replaces the value set above, so the page number finally comes
            // from GetInt with a default of 1.
            this.pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
            // Pagination links point to user/cashacount.
            this.SetPagination(this.pageinfo.PageIndex, "" + config.WebURL + "user/cashacount." + config.Suffix + "", this.pageinfo.TotalRecord, this.pageinfo.PageSize);
            infolist = Function.GetPages(this.pageinfo.PageSize, this.pageinfo.PageIndex, " where U_ID=" + U_ID + "", " order by FC_Time desc", "XYV_FictitiouConsumptionlist", "*", "FC_ID");
        }


    }
}
