/*
 * Shows the signed-in user's top-up records from XYV_AddMoneyInfo, ten per page with the newest
 * IM_Time first. BindData runs only on GET, so a POST renders without a list.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DRALEVIA.Core;
using DRALEVIA.Business;

namespace DRALEVIA.Page.user
{
    /// <summary>
    /// 充值
    /// </summary>
    public class inputmoney : UserBasePage
    {
        #region  override=========================
        public DataTable infolist;
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = "充值明细列表";
            pageinfo.OnLoadEvents = "financeinfo();";
            if (!XYRequest.IsPost())
            {
                this.BindData();
            }
        }
        #endregion

        public void BindData()
        {
            // The only filter is the current user's id.
            string strWhere = " U_Id=" + this.userinfo.userid;
            pageinfo.PageSize = 10;
            pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
            int rtotal = 0;
            infolist = DRALEVIA.Business.Utils.GetPaginationData("XYV_AddMoneyInfo", "IM_Id", " IM_Id,IM_Count,PM_Name,IM_Time ", "IM_Time desc", strWhere, pageinfo.PageSize,
                                pageinfo.PageIndex, out rtotal);
            pageinfo.TotalRecord = rtotal;
            // The pager's base URL carries no filter parameters because the list has none apart
            // from the user.
            this.SetPagination(pageinfo.PageIndex, config.WebURL + "user/inputmoney." + config.Suffix + "", pageinfo.TotalRecord, pageinfo.PageSize);
        }
    }
}
