/*
 * Lists the logged-in user's expired demand entries for one module, "machining" by default, 20 per
 * page. The list can be filtered by flag and title keyword, and the page also counts entries by
 * audit status. On a POST, the "删除" button deletes the selected entries, and "重发" republishes them
 * by setting the publish date to now and the end date to now plus each entry's UseFulDate days.
 * Both actions then send the user to a message page. OnLoad finally calls BindDate, which runs
 * InitParam before it counts rows and fetches the current page.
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
    public class buylistdated : UserBasePage
    {
        /// <summary>
        /// These counters cover entries that have not yet expired, split by audit state; datedcount
        /// covers expired entries.
        /// </summary>
        public int auditedcount = 0;
        public int notauditedcount = 0;
        public int auditingcount = 0;
        public int datedcount = 0;
        public int SumCount = 0;
        public int summessage = 0;
        public string PauseCount="";
        /// <summary>
        /// An empty value or "all" means no SD_Flag filter.
        /// </summary>
        protected string infotype = "all";
        protected string key = "";
        public ModuleInfo module;
        /// <summary>
        /// Holds the result text shown on the message page.
        /// </summary>
        private string message="";
        #region 
        protected override void OnLoad(EventArgs e)
        {         
            base.OnLoad(e);
            pageinfo.OnLoadEvents = "businessinfo();";
            string modulename = "";
            modulename = XYRequest.GetQueryString("ename");
            if (modulename == "")
            {
                modulename = "machining";
            }
            pageinfo.ModuleFlag = modulename;
            this.module = moduleConfig.GetItem(modulename);
            pageinfo.PageTitle = moduleConfig.GetItem(modulename).CName + "列表";
            if (XYRequest.IsPost())
            {
                string action = XYRequest.GetFormString("SupplyInfo");
                if (XYRequest.GetFormString("Supply") == "删除")
                {
                    // The posted SD_ID list is passed through OwnIds against XYV_Demand; an empty
                    // result skips the delete and the redirect.
                    string deleteIDs = OwnIds(XYRequest.GetFormString("SD_ID"), "XYV_Demand", "SD_ID");
                    if (deleteIDs != "")
                    {
                        Demand dm = new Demand();
                        int result = 0;                        
                        result = dm.Deletes(deleteIDs);
                        // Any result of zero or above counts as success, including zero.
                        if (result >= 0)
                            message = "删除成功！";
                        else
                            message = "删除失败！";
                        string msgUrl="<a href=\"" + config.WebURL + "user/buylistdated." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "\">"+message+"</a>";
                        GotoMsgBoxPage(msgUrl,config.WebURL + "user/buylistdated." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "");
                    }
                }
                else if (XYRequest.GetFormString("setadd") == "重发")
                {
                    string setaID = OwnIds(XYRequest.GetFormString("SD_ID"), "XYV_Demand", "SD_ID");
                    if (setaID != "")
                    {
                        // Each id is updated separately, so the message reflects only the outcome
                        // of the last id.
                        string[] setID = setaID.Split(',');
                        for (int i = 0; i < setID.Length; i++)
                        {
                            string str = " where SD_ID=" + setID[i] + "";
                            Model.DemandInfo dmi = new Model.DemandInfo();
                            Demand dm = new Demand();
                            // The stored item is loaded to read its UseFulDate; with a value of
                            // 30, the new end date is 30 days from now.
                            dmi = dm.GetItem(Convert.ToInt64(setID[i].ToString()));
                            int result = Function.UpdateSD_refurbish("i_Demand", str, "SD_PublishDate='" + DRALEVIA.Core.Utils.GetDateTime() + "' , SD_EndDate='" + DateTime.Now.AddDays(dmi.UseFulDate) + "'");
                            if (result >= 0)
                                message = "您选择的信息已被重发！";
                            else
                                message = "您选择的信息重发失败！";
                        }
                        string msgUrl = "<a href=\"" + config.WebURL + "user/buylistdated." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "\">"+message+"</a>";
                        GotoMsgBoxPage(msgUrl,config.WebURL + "user/buylistdated." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "");
                    }
                }
            }
            this.BindDate(userinfo.userid);
        }
        #endregion
        private void InitParam()
        {
            infotype = "all";
            // A posted filter restarts at page 1; a GET request takes the page and filters from
            // the query string, with the key JS-unescaped.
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
        public DataTable infolist;
        public void BindDate(long userID)
        {
            InitParam();
            // Date limits are built from DateTime.Now as text; A_IsAudited 1, null and 0 give the
            // audited, pending and rejected counts.
            this.SumCount = Function.GetRows(" XYV_Demand ", "SD_ID", " where SD_EndDate>'" + DateTime.Now + "' and  A_IsAudited=1 and U_ID=" + userID.ToString() + " and moduleName='" + pageinfo.ModuleFlag + "'");
            
            this.auditedcount = Function.GetRows(" XYV_Demand ", "SD_ID", " where SD_EndDate>'" + DateTime.Now + "' and  A_IsAudited=1 and U_ID=" + userID.ToString() + " and moduleName='" + pageinfo.ModuleFlag + "'");
            this.auditingcount = Function.GetRows(" XYV_Demand ", "SD_ID", " where  SD_EndDate>'" + DateTime.Now + "' and A_IsAudited is null and U_ID=" + userID.ToString() + " and moduleName='" + pageinfo.ModuleFlag + "'");
            this.notauditedcount = Function.GetRows(" XYV_Demand ", "SD_ID", " where SD_EndDate>'" + DateTime.Now + "' and A_IsAudited=0 and U_ID=" + userID.ToString() + " and moduleName='" + pageinfo.ModuleFlag + "'");
            this.datedcount = Function.GetRows("XYV_Demand", "SD_ID", " where SD_EndDate<'" + DateTime.Now + "' and U_ID=" + userID.ToString() +" and moduleName='" + pageinfo.ModuleFlag + "'");

            // The list shows only expired entries, matching datedcount before the optional filters
            // are added.
            string strWhere = " where SD_EndDate<'" + DateTime.Now + "'  and U_ID=" + userID.ToString() +" and moduleName='" + pageinfo.ModuleFlag + "'";
            if (infotype != "" && infotype != "all")
            {
                strWhere += " and  SD_Flag=" + MyConvert.GetInt32(infotype);
            }
            if (key != "")
            {
                // Single quotes are doubled, so O'Brien is searched as O''Brien.
                strWhere += "  and SD_Title like '%" + key.Replace("'", "''") + "%'";
            }
            // PageCount holds the total matching row count, which SetPagination divides by
            // PageSize.
            pageinfo.PageCount = Function.GetRows(" XYV_Demand ", "SD_ID", strWhere);
            // Paging links carry ename, infotype and the JS-escaped key, so later GET pages keep
            // the same filters.
            this.SetPagination(pageinfo.PageIndex, "" + config.WebURL + "user/buylistdated." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "&infotype=" + infotype + "&key=" + DRALEVIA.Core.Utils.JSEscape(key) + "", pageinfo.PageCount, pageinfo.PageSize);
            // Rows come newest first by publish date.
            infolist = Function.GetPages(pageinfo.PageSize, pageinfo.PageIndex, strWhere, " order by SD_PublishDate desc ", " XYV_Demand ", " SD_ID,SD_Title,At_Path,S_URL,SD_PublishDate,SD_IsSupply,SD_ClickNum,SD_Flag,MT_ID,MT_Name,SD_EndDate,SD_MessageNum ", " SD_ID ");
        }
    }
}
