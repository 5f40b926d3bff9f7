/*
 * Lists the signed-in person's virtual accounts ten per page. On a request that is not a post,
 * OnLoad passes the current user id to initfictitiouacount. That method counts the user's rows in
 * XYV_FictitiouaCount, builds the pager links and loads one page of rows, newest addtime first,
 * into infolist for the page markup. On a post nothing is loaded and infolist stays unset.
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
    public class fictitiouacount : PersonBasePage
    {
        #region
        public DataTable infolist;
        public string ui_name = "";
        #endregion

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = "虚拟帐号列表";
            pageinfo.OnLoadEvents = "";
            if (!XYRequest.IsPost())
            {
                UserReg user = new UserReg();
                initfictitiouacount(this.userinfo.userid);
            }
        }
        public void initfictitiouacount(long U_ID)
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
            // The total uses the same U_ID filter as the page query, so the pager's page count
            // matches the rows that can be fetched.
            pageinfo.TotalRecord= Function.GetRows("XYV_FictitiouaCount","C_ID", " where U_ID="+U_ID);

            // This value, from GetInt with a default of 1, is the page index that SetPagination
            // and GetPages actually receive.
            pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
            this.SetPagination(this.pageinfo.PageIndex, "" + config.WebURL + "person/fictitiouacount." + config.Suffix + "", this.pageinfo.TotalRecord, this.pageinfo.PageSize);
            // Only the listed columns are fetched, and C_ID is handed to GetPages as the key
            // column.
            this.infolist = DRALEVIA.Core.Function.GetPages(this.pageinfo.PageSize,this.pageinfo.PageIndex," where U_ID="+U_ID," order by addtime desc","XYV_FictitiouaCount"," C_ID,U_ID,U_Name,C_SumMoney,C_LeftMoney,addtime ","C_ID");
        }
    }
}
