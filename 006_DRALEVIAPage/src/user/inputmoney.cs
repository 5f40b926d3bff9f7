/*
 * Lists the logged-in member's top-up records, ten per page and newest first, by counting and
 * paging XYV_AddMoneyInfo rows for that user; a post binds nothing.
 */
using System;
using System.Web;
using DRALEVIA.Model;
using DRALEVIA.Page;
using DRALEVIA.Core;
using DRALEVIA.Business;
using System.Data;

namespace DRALEVIA.Page.user
{
	/// <summary>
	/// 充值明细
	/// </summary>
	public class inputmoney : UserBasePage
	{
        /// <summary>
        /// 充值记录列表
        /// </summary>
		public DataTable infolist;

		protected override void OnLoad(EventArgs e)
		{
            base.OnLoad(e);

            pageinfo.PageTitle = "充值明细列表";
            pageinfo.OnLoadEvents = "financeinfo();";

			if(!(XYRequest.IsPost()))
			{
				BindData();
			}
		}
		/// <summary>
		/// 绑定数据
		/// </summary>
		public void BindData()
		{
            // Both Utils.GetTotalRecotd and GetPaginationData get this condition, so the count and
            // the page use the same filter; unlike the Function.GetRows conditions on other pages,
            // it has no leading where.
            string strWhere = " U_Id=" + userinfo.userid;

			// 显示每页的信息数
			pageinfo.PageSize = 10;
			// 得到当前页码
			pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
            
			// 得到总信息数
			pageinfo.TotalRecord = DRALEVIA.Business.Utils.GetTotalRecotd("XYV_AddMoneyInfo", "IM_Id", strWhere);
			// 生成分页
			SetPagination(pageinfo.PageIndex, "" + config.WebURL + "user/inputmoney." + config.Suffix + "", pageinfo.TotalRecord, pageinfo.PageSize);
			// 得到信息列表数据
            infolist = DRALEVIA.Business.Utils.GetPaginationData("XYV_AddMoneyInfo", " IM_Id,IM_Count,PM_Name,IM_Time ", "IM_Time", OrderType.DESC, strWhere, pageinfo.PageSize, pageinfo.PageIndex);

		}
	}
}
