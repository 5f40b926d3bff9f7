/*
 * On a GET, lists payment methods from b_PayMathod twenty rows at a time and builds pagination
 * links. Only the name and remark columns go into infolist, which stays null on a POST because
 * GetPayMathod is skipped.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DRALEVIA.Core;
using DRALEVIA.Business;

using DRALEVIA.Template;
using DRALEVIA.Configuration;
using DRALEVIA.Model;
namespace DRALEVIA.Page.person
{
	/// <summary>
	/// 充值方式列表页面处理事件类
	/// </summary>
    public class paymathod : PersonBasePage
    {
        public DataTable infolist;
        public string ui_name = "";
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = "充值方式详细";
            pageinfo.OnLoadEvents = "";
            if (!XYRequest.IsPost())
            {
                this.GetPayMathod();
            }
        }

        /// <summary>
        /// 获取充值方式记录
        /// </summary>
        public void GetPayMathod()
        {
            // The page size is fixed here, and the same value feeds both the pager and the
            // GetPages call below.
            this.pageinfo.PageSize = 20;

            // An empty filter counts every PM_ID row, and this total drives how many page links
            // are built.
            pageinfo.TotalRecord = Function.GetRows("b_PayMathod", "PM_ID", "");
            // The page number comes from the query string and falls back to 1 when it is absent.
            pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
            this.SetPagination(this.pageinfo.PageIndex, this.config.WebURL + "person/paymathod." + this.config.Suffix + "", this.pageinfo.TotalRecord, this.pageinfo.PageSize);
            // Pages through b_PayMathod ordered by PM_ID with no filter or extra ordering,
            // returning only PM_Name and PM_Remark.
            this.infolist = Function.GetPages(pageinfo.PageSize, pageinfo.PageIndex, "", "", " b_PayMathod ", "PM_Name,PM_Remark", "PM_ID");
        }
    }
}
