/*
 * Lists the logged-in user's cash account records from the XYV_Acount view, 20 per page and newest
 * first by addtime. The list is loaded only on GET; a post leaves infolist null.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Data;
using DRALEVIA.Core;
using DRALEVIA.Template;
using DRALEVIA.Model;
using DRALEVIA.Business;
using DRALEVIA.Label;

namespace DRALEVIA.Page.user
{
    public partial class cashacount : UserBasePage
    {
        protected DataTable infolist;
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = "现金帐号列表";
            pageinfo.OnLoadEvents = "financeinfo();";
            if (!XYRequest.IsPost())
            {
                BindData();
            }
        }

        public void BindData()
        {
            // The numeric user id is concatenated into the filter text, and the same filter is
            // used for both the count and the page query.
            string conditiion = " U_ID=" + userinfo.userid;

            this.pageinfo.PageSize = 20;
            this.pageinfo.TotalRecord = Business.Utils.GetTotalRecotd("XYV_Acount", "UGR_ID", conditiion);
            // PageIndex comes from the query string and defaults to 1. The total is counted first,
            // so the pagination links reflect every UGR_ID row for the user.
            this.pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
            SetPagination(this.pageinfo.PageIndex, config.WebURL + "user/cashacount." + config.Suffix, this.pageinfo.TotalRecord, this.pageinfo.PageSize);
            infolist = Business.Utils.GetPaginationData("XYV_Acount", " UGR_ID,U_ID,U_Name,UGR_Money,UGR_LeftMoney,addtime ", "addtime", OrderType.Desc, conditiion, this.pageinfo.PageSize, this.pageinfo.PageIndex);
        }
    }
}
