/*
 * Shows the signed-in person's virtual-account consumption records as a paged list, ten rows per
 * page, newest first. On a non-postback load, OnLoad sets the title and passes the current user id
 * to Fictitioucountlist. That method then counts the matching rows, builds the pagination links
 * and fills infolist for the template to render.
 */
namespace DRALEVIA.Page.person
{
    using System;
    using System.Data;
    using System.Web;
    using DRALEVIA.Business;
    using DRALEVIA.Configuration;
    using DRALEVIA.Core;
    using DRALEVIA.Model;
    using DRALEVIA.Page;
    using DRALEVIA.Template;

    public class fictitiouconsumptioninfo : PersonBasePage
    {
        public DataTable infolist;
        public string ui_name = "";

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
            // The count uses the same view and U_ID filter as the page query below, so the page
            // links match the rows that can actually be fetched.
            pageinfo.TotalRecord = Function.GetRows("XYV_FictitiouConsumptionlist", "FC_ID", " where U_ID=" + U_ID);
            // PageIndex is set again here from GetInt with a default of 1, and this value is what
            // the pagination and the page query use.
            pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
            base.SetPagination(pageinfo.PageIndex, "" + config.WebURL + "person/fictitiouconsumptioninfo." + config.Suffix, pageinfo.TotalRecord, pageinfo.PageSize);
            infolist = Function.GetPages(pageinfo.PageSize, pageinfo.PageIndex, " where U_ID=" + U_ID, " order by FC_Time desc", "XYV_FictitiouConsumptionlist", "*", "FC_ID");
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = "虚拟账户消费明细列表";
            pageinfo.OnLoadEvents = "";
            if (!XYRequest.IsPost())
            {
                this.Fictitioucountlist(userinfo.userid);
            }
        }
    }
}
