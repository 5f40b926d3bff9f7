/*
 * Lists the signed-in user's virtual accounts ten per page, newest first, with their total and
 * remaining money. OnLoad fills the table through initfictitiouacount only on non-post requests,
 * so after a post dt stays null.
 */
namespace DRALEVIA.Page.user
{
    using System;
    using System.Data;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using DRALEVIA.Core;

    public class fictitiouacount : UserBasePage
    {
        public DataTable dt;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.pageinfo.PageTitle = "虚拟帐号列表";
            this.pageinfo.OnLoadEvents = "financeinfo();";
            if (!XYRequest.IsPost())
            {
                this.initfictitiouacount(this.userinfo.userid);
            }
        }


        public void initfictitiouacount(long U_ID)
        {
            this.pageinfo.PageSize = 10;
            // The query-string value is parsed here, then replaced below by XYRequest.GetInt with
            // a default of 1, and that later value is the page that gets shown.
            if (XYRequest.GetQueryString("PageIndex").ToString() != "")
            {
                this.pageinfo.PageIndex = Convert.ToInt32(XYRequest.GetQueryString("PageIndex").ToString());
            }
            else
            {
                this.pageinfo.PageIndex = 1;
            }
            // U_ID is a long, so it is concatenated straight into the where clause; the same
            // clause filters the page query.
            this.pageinfo.TotalRecord = Function.GetRows("XYV_FictitiouaCount", "C_ID", " where U_ID=" + U_ID);
            this.pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
           
            SetPagination(pageinfo.PageIndex, config.WebURL + "user/fictitiouacount." + config.Suffix, this.pageinfo.TotalRecord,pageinfo.PageSize);
            // Fetches only six named columns, paged on C_ID and ordered by addtime descending.
            this.dt = Function.GetPages(this.pageinfo.PageSize, this.pageinfo.PageIndex, " where U_ID=" + U_ID, " order by addtime desc", "XYV_FictitiouaCount", " C_ID,U_ID,U_Name,C_SumMoney,C_LeftMoney,addtime ", "C_ID");
        }
    }
}
