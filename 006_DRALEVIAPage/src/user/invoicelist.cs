/*
 * Lists the signed-in user's invoice requests from u_Invoice, ten per page with the newest
 * I_Addtime first. OnLoad sets the title and a financeinfo script hook. On GET it calls invoice
 * with the session user id, which fills pageinfo and infolist.
 */
namespace DRALEVIA.Page.user
{
    using System;
    using System.Data;
    using System.Web;
    using DRALEVIA.Business;
    using DRALEVIA.Core;
    using DRALEVIA.Page;
    using DRALEVIA.Template;

    public class invoicelist : UserBasePage
    {
        public DataTable infolist;

        public void invoice(long U_ID)
        {
            if (XYRequest.GetQueryString("PageIndex").ToString() != "")
            {
                // Convert.ToInt32 throws FormatException for a non-numeric PageIndex; an empty
                // value falls back to page 1.
                pageinfo.PageIndex = Convert.ToInt32(XYRequest.GetQueryString("PageIndex"));
            }
            else
            {
                pageinfo.PageIndex = 1;
            }
            // The count uses the same U_ID filter as the page query, so the page links match the
            // rows.
            pageinfo.TotalRecord = Function.GetRows(" u_Invoice ", "I_ID", "where U_ID=" + U_ID);
            pageinfo.PageSize = 10;
            string whereStr = " where U_ID=" + U_ID.ToString();
            base.SetPagination(pageinfo.PageIndex, "" + config.WebURL + "user/invoicelist." + config.Suffix + "", pageinfo.TotalRecord, pageinfo.PageSize);
            this.infolist = Function.GetPages(pageinfo.PageSize, pageinfo.PageIndex, whereStr, " order by I_Addtime desc ", " u_Invoice ", "*", " I_ID ");
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = "发票信息列表";
            pageinfo.OnLoadEvents = "financeinfo();";
            if (!XYRequest.IsPost())
            {
                this.invoice(userinfo.userid);
            }
        }
    }
}
