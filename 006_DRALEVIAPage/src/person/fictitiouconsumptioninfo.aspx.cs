/*
 * Lists the signed-in person's virtual-account consumption records ten per page. On a request that
 * is not a post, OnLoad passes the current user id to Fictitioucountlist. That method counts the
 * user's rows in XYV_FictitiouConsumptionlist, builds pager links pointing back to this page and
 * loads one page, newest FC_Time first, into infolist. On a post no data is loaded.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DRALEVIA.Configuration;
using DRALEVIA.Model;
using DRALEVIA.Business;
using DRALEVIA.Core;

namespace DRALEVIA.Page.person
{
    public class fictitiouconsumptioninfo : PersonBasePage
    {
        #region
        public DataTable infolist;
        public string ui_name = "";
        #endregion

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = "虚拟账户消费明细列表";
            pageinfo.OnLoadEvents = "";
            if (!XYRequest.IsPost())
            {
                Fictitioucountlist(this.userinfo.userid);
            }
        }
        public void Fictitioucountlist(long U_ID)
        {
            pageinfo.PageSize = 10;
            if (XYRequest.GetQueryString("PageIndex").ToString() != "")
            {
                pageinfo.PageIndex = Convert.ToInt32(XYRequest.GetQueryString("PageIndex").ToString());
            }
            else
            {
                pageinfo.PageIndex = 1;
            }
            // The count filters on U_ID exactly as the page query does, so the pager's total
            // agrees with the rows returned.
            pageinfo.TotalRecord = DRALEVIA.Core.Function.GetRows("XYV_FictitiouConsumptionlist", "FC_ID", " where U_ID=" + U_ID);
            // The page index passed on to SetPagination and GetPages comes from GetInt, which
            // falls back to 1.
            pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
            this.SetPagination(this.pageinfo.PageIndex, "" + config.WebURL + "person/fictitiouconsumptioninfo." + config.Suffix + "", this.pageinfo.TotalRecord, this.pageinfo.PageSize);
            // All columns of the view are fetched, and FC_ID serves as the key column for paging.
            this.infolist = DRALEVIA.Core.Function.GetPages(this.pageinfo.PageSize, this.pageinfo.PageIndex, " where U_ID=" + U_ID, " order by FC_Time desc", "XYV_FictitiouConsumptionlist", "*", "FC_ID");
           
        }
    }
}
