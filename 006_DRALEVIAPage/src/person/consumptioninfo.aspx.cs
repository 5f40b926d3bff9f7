/*
 * Shows the signed-in user's cash consumption records as a paged list. OnLoad sets the page title
 * and, on a non-post request, calls GetConsumption with the current user's id, which counts the
 * user's rows in u_AccountConsumptionInfo, builds the pager links and loads one page of 20 rows,
 * newest AC_ID first.
 */
using System;
using System.Data;
using DRALEVIA.Template;
using DRALEVIA.Core;
using DRALEVIA.Model;
using DRALEVIA.Business;
using DRALEVIA.Configuration;

namespace DRALEVIA.Page.person
{
    /// <summary>
    /// 用户现金消费信息
    /// </summary>
    public class consumptioninfo : PersonBasePage
    {
        public DataTable infolist;
        public string ui_name = "";
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = "现金消费信息列表";
            pageinfo.OnLoadEvents = "";
            if (!XYRequest.IsPost())
            {
                // On a post back GetConsumption is not called, so infolist stays unset.
                GetConsumption(this.userinfo.userid);
            }
        }

        /// <summary>
        /// 获取列表
        /// </summary>
        /// <param name="U_Id"></param>
        public void GetConsumption(long U_Id)
        {
            pageinfo.PageSize = 20;//每页显示的条数
            // The same filter is used for the row count and the page query, so the pager totals
            // match the listed rows.
            string strWhere = " U_Id=" + U_Id;//查询条件
            //获取总记录数
            pageinfo.TotalRecord = DRALEVIA.Business.Utils.GetTotalRecotd("u_AccountConsumptionInfo", "AC_ID", strWhere);
            // 1 is passed as the default page index.
            pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
            //分页的链接设置
            this.SetPagination(pageinfo.PageIndex, config.WebURL + "person/consumptioninfo." + config.Suffix + "", pageinfo.TotalRecord, pageinfo.PageSize);
            //根据分页的总记录数进行分页
            this.infolist = DRALEVIA.Business.Utils.GetPaginationData(" u_AccountConsumptionInfo ", "*", //返回列
             "AC_ID",                      //排序主键
             OrderType.desc, //排序规则
             strWhere, pageinfo.PageSize, pageinfo.PageIndex);
        }
    }
}
