/*
 * Shows the signed-in member's cash account records as a paged list of 20 per page, oldest first.
 * On a first request OnLoad passes the member's id to initcashacount, which counts the member's
 * rows, builds the pager links and fills infolist for the template.
 */
using System;
using System.Data;
using System.Web;
using DRALEVIA.Business;
using DRALEVIA.Page;
using DRALEVIA.Core;
using DRALEVIA.Template;
using DRALEVIA.Model;

namespace DRALEVIA.Page.person
{
    public class cashacount : PersonBasePage
    {

        #region 声明字段
        public string ui_name = "";
        /// <summary>
        /// Holds the rows of the current page. It is filled only on a non-post request, so it stays
        /// null after a post.
        /// </summary>
        public DataTable infolist;
        #endregion
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = "现金帐号列表";
            pageinfo.OnLoadEvents = "";
            if (!(XYRequest.IsPost()))
            {
                initcashacount(userinfo.userid);
            }

        }

        public void initcashacount(long U_ID)
        {
            if (XYRequest.GetQueryString("PageIndex").ToString() != "")
                pageinfo.PageIndex = System.Convert.ToInt32(XYRequest.GetQueryString("PageIndex").ToString());
            else
                pageinfo.PageIndex = 1;
            // 显示每页的信息数
            pageinfo.PageSize = 20;
            // 得到总信息数
            
            pageinfo.TotalRecord = Function.GetRows("XYV_Acount", "UGR_ID", " where U_ID=" + U_ID);
            // 得到当前页码
            pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
            // 生成分页
            SetPagination(pageinfo.PageIndex, "" + config.WebURL + "person/cashacount." + config.Suffix + "", pageinfo.TotalRecord, pageinfo.PageSize);
            // 得到信息列表数据
            infolist = Function.GetPages(pageinfo.PageSize, pageinfo.PageIndex, " where U_ID=" + U_ID, " order by addtime asc", "XYV_Acount", " UGR_ID,U_ID,U_Name,UGR_Money,UGR_LeftMoney,addtime ", "UGR_ID");
        }
    }
}
