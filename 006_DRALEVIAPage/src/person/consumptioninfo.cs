/*
 * Lists the logged-in member's cash consumption records, 20 per page and newest first. OnLoad
 * calls GetConsumption with the current user id on GET requests only, and that call fills infolist
 * and sets up the pager.
 */
using System;
using System.Data;
using DRALEVIA.Business;
using DRALEVIA.Core;

namespace DRALEVIA.Page.person
{
	/// <summary>
	///  会员信息页面。
	/// </summary>
    public class consumptioninfo : PersonBasePage
	{
        public string ui_name = "";
        public DataTable infolist;
        /// <summary>
        /// 页面加载列表
        /// </summary>
        /// <param name="e">参数</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            pageinfo.PageTitle = "现金消费信息列表";
            pageinfo.OnLoadEvents = "";
            if (!DRALEVIA.Core.XYRequest.IsPost())
            {
                GetConsumption(userinfo.userid);

            }
        }

        /// <summary>
        /// 获取现金消费信息列表
        /// </summary>
        /// <param name="U_Id">会员标识id</param>
        public void GetConsumption(long U_Id)
        {
            this.pageinfo.PageSize = 20;
			string sqlWhere = " U_Id=" + U_Id;	
			// A missing or invalid PageIndex falls back to page 1.
			this.pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
			int totalRecord;
			// The records are sorted by AC_ID descending. The total row count comes back through
			// the out parameter and feeds the pager, whose links point at consumptioninfo with the
			// configured suffix.
			infolist = DRALEVIA.Business.Utils.GetPaginationData(" u_AccountConsumptionInfo ", "AC_ID", "*", "AC_ID desc", sqlWhere, this.pageinfo.PageSize, this.pageinfo.PageIndex, out totalRecord);
			this.pageinfo.TotalRecord = totalRecord;
			this.SetPagination(pageinfo.PageIndex, config.WebURL + "person/consumptioninfo." + config.Suffix + "", this.pageinfo.TotalRecord, this.pageinfo.PageSize);
        }
    }
}
