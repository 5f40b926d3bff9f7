/*
 * Lists the logged-in user's cash account records one page at a time. On the first GET it queries
 * the XYV_Acount view for rows where U_ID is the current user and stores one page in infolist for
 * the template. It also fills pageinfo with the title, record count and navigation bar.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using DRALEVIA.Core;
using System.Data;

namespace DRALEVIA.Page.user
{
    /// <summary>
    /// 现金账号
    /// </summary>
    public partial class cashacount : UserBasePage
    {
        protected DataTable infolist; //html模板中的内容
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = "现金帐号列表";
            // The template's onload handler calls this script function when the page loads.
            pageinfo.OnLoadEvents = "financeinfo();";  //为加载事件js赋值
            // Data is bound only on a plain GET, so a postback leaves infolist null.
            if (!XYRequest.IsPost())
            {
                BindData();
            }

        }



        /// <summary>
        /// 数据源绑定函数
        /// </summary>
        public void BindData()
        {
            string filterstr = " U_ID=" + this.userinfo.userid + "";
            pageinfo.PageSize = 20; //设置页大小
            // The page number comes from the PageIndex query value and falls back to 1 when it is
            // absent.
            pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
            int newcount = 0;
            // The call reads 20 rows of the page given by PageIndex from the view, keyed by UGR_ID
            // and ordered by addtime ascending. It also returns the total number of matching rows
            // through newcount.
            infolist = Business.Utils.GetPaginationData("XYV_Acount", "UGR_ID", " UGR_ID,U_ID,U_Name,UGR_Money,UGR_LeftMoney,addtime ", "addtime asc", filterstr, pageinfo.PageSize, pageinfo.PageIndex, out newcount);
            pageinfo.TotalRecord = newcount;
            SetPagination(pageinfo.PageIndex, "" + config.WebURL + "user/cashacount." + config.Suffix + "", pageinfo.TotalRecord, pageinfo.PageSize);  //设置分页导航条
        }


    }
}
