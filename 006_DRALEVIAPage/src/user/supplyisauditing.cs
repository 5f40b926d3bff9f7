/*
 * Backs the member-centre list of a user's supply entries still waiting for audit in one module,
 * chosen by ename with "offer" as the default. A GET binds the list directly. A post either
 * deletes the ticked SD_ID values and redirects through the message box page, or re-binds with the
 * posted search filters. BindData counts the user's entries in XYV_Supply by audit state and
 * expiry, and loads one page of unexpired, unaudited entries into infolist.
 */
using System;
using System.Web;
using DRALEVIA.Template;
using DRALEVIA.Core;
using System.Data;
using DRALEVIA.Configuration;
using DRALEVIA.Business;

namespace DRALEVIA.Page.user
{
    public class supplyisauditing : UserBasePage
    {
        /// <summary>
        /// Holds one page of rows for the template. It stays null on a post that matches neither
        /// button, or on a delete with no ids.
        /// </summary>
        public DataTable infolist;
        public int auditedcount = 0;//已通过
        public int auditingcount = 0;//审核中
        public int notauditedcount = 0;//未通过
        public int datedcount = 0;//过期
        public string number = "";
        public string audt = "";
        protected string infotype = "all";
        protected string key = "";
        public ModuleInfo module;
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.OnLoadEvents = "businessinfo();";
            string modulename = "";
            modulename = XYRequest.GetQueryString("ename");
            if (modulename == "")
            {
                modulename = "offer";
            }
            pageinfo.ModuleFlag = modulename;
            this.module = moduleConfig.GetItem(modulename);
            pageinfo.PageTitle = moduleConfig.GetItem(modulename).CName + "列表";
            // GET requests bind immediately, while posts bind only from the delete or search
            // branch.
            if (!XYRequest.IsPost())
            {
                this.BindData(userinfo.userid);
            }
            else
            {
                //删除
                string msg = "";               
                if (XYRequest.GetFormString("Supply") == "删除")
                {
                    string deleteIDs = XYRequest.GetFormString("SD_ID");
                    if (deleteIDs != "")
                    {
                        int result = 0;
                        Supply SupplyBLL = new Supply();
                        // Deletes receives the comma-separated ids as posted, and any result of
                        // zero or more counts as success.
                        result = SupplyBLL.Deletes(deleteIDs);
                        if (result >= 0)
                            msg = "删除成功！";
                        else
                            msg = "删除失败！";
                        string msgUrl = "<a href=\"" + config.WebURL + "user/supplyisauditing." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "\">" + msg + "</a>";
                        GotoMsgBoxPage(msgUrl, config.WebURL + "user/supplyisauditing." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "");
                        this.BindData(userinfo.userid);
                    }
                }
                //查询
                else if (XYRequest.GetFormString("submit_search") == "查询")
                {
                    // Because this is a post, InitParam reads infotype and key from the form and
                    // restarts at page 1.
                    this.BindData(userinfo.userid);
                }
            }
        }
        /// <summary>
        /// A GET reads the page index, infotype and JSunescape-decoded key from the query. A post
        /// reads them from the form and resets to page 1. Page size is fixed at 20.
        /// </summary>
        private void InitParam()
        {
            infotype = "all";
            if (XYRequest.IsPost())
            {
                infotype = XYRequest.GetFormString("infotype");
                key = XYRequest.GetFormString("key").Trim();
                pageinfo.PageIndex = 1;
            }
            else
            {
                pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
                infotype = XYRequest.GetQueryString("infotype");
                key = DRALEVIA.Core.Utils.JSunescape(XYRequest.GetQueryString("key")).Trim();
            }           
            pageinfo.PageSize = 20;
        }
        public void BindData(long userId)
        {           
            InitParam();            
            this.auditedcount = Function.GetRows(" XYV_Supply ", "SD_ID", " where  SD_EndDate>'" + DateTime.Now + "' and  A_IsAudited=1 and U_ID=" + userId + " and moduleName='" + pageinfo.ModuleFlag + "'");
            this.auditingcount = Function.GetRows(" XYV_Supply ", "SD_ID", " where  SD_EndDate>'" + DateTime.Now + "' and A_IsAudited is null and U_ID=" + userId + " and moduleName='" + pageinfo.ModuleFlag + "'");
            this.notauditedcount = Function.GetRows(" XYV_Supply ", "SD_ID", " where  SD_EndDate>'" + DateTime.Now + "' and A_IsAudited=0 and U_ID=" + userId + " and moduleName='" + pageinfo.ModuleFlag + "'");
            // Counts expired entries of every audit state, using userinfo.userid rather than the
            // userId parameter.
            this.datedcount = Function.GetRows("XYV_Supply", "SD_ID", " where SD_EndDate<'" + DateTime.Now + "' and U_ID=" + userinfo.userid + " and moduleName='" + pageinfo.ModuleFlag + "'");
            // The list shows only unexpired entries whose A_IsAudited is null, which are the same
            // rows auditingcount counts before the filters are added.
            string strWhere = " where  SD_EndDate>'" + DateTime.Now + "' and  A_IsAudited is null and U_ID=" + userId + " and moduleName='" + pageinfo.ModuleFlag + "'";
            // An empty or "all" infotype adds no SD_Flag filter.
            if (infotype != "" && infotype != "all")
            {
                strWhere += " and  SD_Flag=" + MyConvert.GetInt32(infotype);
            }
            if (key != "")
            {
                // Doubling single quotes keeps a key such as it's valid inside the LIKE string.
                strWhere += "  and SD_Title like '%" + key.Replace("'", "''") + "%'";
            }
            pageinfo.PageCount = Function.GetRows(" XYV_Supply ", "SD_ID", strWhere);
            // Paging links carry only ename, so infotype and key are not added to them.
            this.SetPagination(pageinfo.PageIndex, "" + config.WebURL + "user/supplyisauditing." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "", pageinfo.PageCount, pageinfo.PageSize);
            infolist = Function.GetPages(pageinfo.PageSize, pageinfo.PageIndex, strWhere, " order by SD_PublishDate desc ", " XYV_Supply ", "SD_ID,SD_title,sd_publishdate,At_Path,S_URL,SD_Flag,SD_IsSupply,SD_ClickNum,isshop,SD_MessageNum,SD_EndDate,SD_Price,PT_Name,P_ID", " SD_ID ");
        }
    }
}
