/*
 * Lists the signed-in user's expired demand posts for one module and handles bulk delete and
 * republish requests posted from that list. OnLoad picks the module from the ename query value and
 * runs any posted action. It then always calls BindDate, which reads paging and filter values
 * through InitParam, fills the status counters and loads one page of rows into infolist. Every
 * posted id is checked with IsOwnDemand before it is deleted or republished, so ids of other
 * users' posts are dropped. Both actions end with GotoMsgBoxPage pointing back at this list with
 * the same ename.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DRALEVIA.Core;
using DRALEVIA.Business;
using DRALEVIA.Template;
using DRALEVIA.Model;
using DRALEVIA.Configuration;
using DRALEVIA.Plugin.Payment;
using DRALEVIA.Page;
using DRALEVIA.Label;

namespace DRALEVIA.Page.user 
{
    public class buylistdated : UserBasePage
    {
        /// <summary>
        /// 暂停数
        /// </summary>
        public string PauseCount = "";
        /// <summary>
        /// 总数
        /// </summary>
        public int SumCount = 0;
        public int summessage = 0;
        public DataTable infolist;
        /// <summary>
        /// Result text that GotoMsgBoxPage shows after a delete or a republish.
        /// </summary>
        string message = "";
        public ModuleInfo module;
        /// <summary>
        /// Counters that BindDate fills for the user's posts in the current module. The first three
        /// count only posts whose end date is still in the future, split by AuditingState 1, null
        /// and 0. datedcount counts posts already past their end date.
        /// </summary>
        public int auditedcount = 0;
        public int notauditedcount = 0;
        public int auditingcount = 0;
        public int datedcount = 0;
        /// <summary>
        /// Type filter. "all" or empty means no SD_Flag condition, a number adds SD_Flag equal to
        /// it, and any other value is ignored.
        /// </summary>
        protected string infotype = "all";
        /// <summary>
        /// Title search text, matched with LIKE against SD_Title.
        /// </summary>
        protected string key = "";

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.OnLoadEvents = "businessinfo();";
            string enamename = "";
            enamename = XYRequest.GetQueryString("ename");

            // With no ename in the query the module defaults to machining. The name is then looked
            // up in moduleConfig for both the module object and the page title.
            if (enamename == "")
            {
                enamename = "machining";
            }

            pageinfo.ModuleFlag = enamename;
            module = moduleConfig.GetItem(enamename);
            pageinfo.PageTitle = moduleConfig.GetItem(enamename).CName + "列表";

            if (XYRequest.IsPost())
            {
                string s = XYRequest.GetFormString("SupplyInfo");
               
                // The button caption decides the action: 删除 deletes, 重发 in the setadd field
                // republishes, and 查询 does nothing here because InitParam reads the search fields
                // later.
                if (XYRequest.GetFormString("Supply") == "删除")
                {
                    string SD_ID = "";
                    SD_ID = XYRequest.GetFormString("SD_ID");
                    if (SD_ID != "")
                    {
                        Demand de = new Demand();
                        int intResult = 0;
                        intResult = 0;
                        string ownIds = "";
                        // Builds a comma list of only the ids this user owns. For input "5, x,8"
                        // where the user owns 5 and 8, this gives "5,8", since IsOwnDemand rejects
                        // the non-numeric entry.
                        foreach (string id in SD_ID.Split(','))
                        {
                            if (IsOwnDemand(id))
                            {
                                ownIds += (ownIds == "" ? "" : ",") + id.Trim();
                            }
                        }
                        // When no selected id is owned, -1 is used, so the failure message is
                        // shown without calling Deletes. A result of zero or more counts as
                        // success.
                        intResult = ownIds == "" ? -1 : de.Deletes(ownIds);
                        if (intResult >= 0)
                        {
                            message = "删除成功！";
                        }
                        else
                        {
                            message = "删除失败！";
                        }
                        GotoMsgBoxPage("<a href=\"" + config.WebURL + "user/buylistdated." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "\">" + message + "</a>", config.WebURL + "user/buylistdated." + config.Suffix + "?ename=" + pageinfo.ModuleFlag);
                    }
                }
                else if (XYRequest.GetFormString("setadd") == "重发")
                {

                    //数组分割器
                    string SD_ID = "";
                    SD_ID = XYRequest.GetFormString("SD_ID");
                    if (SD_ID != "")
                    {
                        // Republish handles one id at a time and skips ids the user does not own.
                        // message is overwritten on each pass, so the text shown reflects the last
                        // processed id, and it stays empty if every id was skipped.
                        string[] arr = SD_ID.Split(new char[] { ',' });
                        for (int i = 0; i < arr.Length; i++)
                        {
                            //条件
                            if (!IsOwnDemand(arr[i]))
                            {
                                continue;
                            }
                            string strwhere = " where SD_ID=" + arr[i];
                           
                            DemandInfo dInfo = new DemandInfo();
                            Demand buy = new Demand();
                            // The post is loaded first to read UseFulDate, which is added as days
                            // to the current time to get the new end date. With UseFulDate 30, a
                            // republished post ends 30 days from now, and its publish date becomes
                            // the current time.
                            dInfo = buy.GetItem(System.Convert.ToInt64(arr[i].ToString()));
                           int intResult = Function.UpdateSD_refurbish("i_Demand", strwhere, "SD_PublishDate='" + Utils.GetDateTime() + "' , SD_EndDate='" + DateTime.Now.AddDays(dInfo.UseFulDate) + "'");
                            if (intResult >= 0)
                            {
                                message = "您选择的信息已被重发！";
                            }
                            else
                            {
                                message = "您选择的信息重发失败！";
                            }
                        }
                        GotoMsgBoxPage("<a href=\"" + config.WebURL + "user/buylistdated." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "\">" + message + "</a>", config.WebURL + "user/buylistdated." + config.Suffix + "?ename=" + pageinfo.ModuleFlag);
                          
                    }
                }
                else if (XYRequest.GetFormString("submit_search") == "查询")
                {
                }

            }            
                // Runs on every request after any posted action, so the list is always rebuilt.
                BindDate(userinfo.userid);         
        }
        /// <summary>
        /// 初始化提交的参数
        /// </summary>
        private void InitParam()
        {
            // On a post-back the filters come from the form and paging restarts at page 1. On a
            // GET they come from the query string that BindDate writes into the pager links, and
            // key is decoded with JSunescape to match the JSEscape used there.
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
                key = Utils.JSunescape(XYRequest.GetQueryString("key")).Trim();
            }
            // Twenty rows per page.
            pageinfo.PageSize = 20;
        }
        public void BindDate(Int64 userID)
        { 
            InitParam();
           //审核完成的供求
            SumCount = Function.GetRows(" XYV_Demand ", "SD_ID", " where SD_EndDate>'" + DateTime.Now + "' and  AuditingState=1 and U_ID=" + userID.ToString() + " and moduleName='" + this.pageinfo.ModuleFlag + "'");
            //审核完成的供求
            auditedcount = Function.GetRows(" XYV_Demand ", "SD_ID", " where SD_EndDate>'" + DateTime.Now + "' and  AuditingState=1 and U_ID=" + userID.ToString() + " and moduleName='" + this.pageinfo.ModuleFlag + "'");
            //审核中的供求
            auditingcount = Function.GetRows(" XYV_Demand ", "SD_ID", " where  SD_EndDate>'" + DateTime.Now + "' and AuditingState is null and U_ID=" + userID.ToString() + " and moduleName='" + this.pageinfo.ModuleFlag + "'");
            //审核失败供求
            notauditedcount = Function.GetRows(" XYV_Demand ", "SD_ID", " where SD_EndDate>'" + DateTime.Now + "' and AuditingState=0 and U_ID=" + userID.ToString() + " and moduleName='" + this.pageinfo.ModuleFlag + "'");
            //截至日期
            this.datedcount = Function.GetRows("XYV_Demand", "SD_ID", " where SD_EndDate<'" + DateTime.Now + "' and U_ID=" + userID.ToString() + " and moduleName='" + this.pageinfo.ModuleFlag + "'");
            // The listed rows are only the expired posts of this user and module, so this list
            // matches datedcount rather than the audited counters above.
            string strWhere = " where SD_EndDate<'" + DateTime.Now + "'  and U_ID=" + userID.ToString() + " and moduleName='" + this.pageinfo.ModuleFlag + "'";

            // For infotype "2" this appends SD_Flag=2. A non-numeric value adds no condition.
            if (infotype != "" && infotype != "all")
            {
                int flag;
                if (int.TryParse(infotype, out flag))
                {
                    strWhere += " and  SD_Flag=" + flag;
                }
            }

            if (key != "")
            {
                // Single quotes in the search text are doubled before it goes into the LIKE
                // pattern, so a key of O'Neil becomes O''Neil.
                strWhere += "  and SD_Title like '%" + key.Replace("'", "''") + "%'";
            }
            // The matching row count is stored in PageCount and passed to SetPagination as the
            // total. The pager links carry ename, infotype and the escaped key, so the next GET
            // restores the same filter.
            this.pageinfo.PageCount = Function.GetRows(" XYV_Demand ", "SD_ID", strWhere);
            this.SetPagination(this.pageinfo.PageIndex, "" + config.WebURL + "user/buylistdated." + config.Suffix + "?ename=" + pageinfo.ModuleFlag+"&infotype="+infotype+"&key="+Utils.JSEscape(key), this.pageinfo.PageCount, this.pageinfo.PageSize);            
            // Loads the requested page, newest publish date first, with SD_ID as the paging key.
            infolist = Function.GetPages(this.pageinfo.PageSize, this.pageinfo.PageIndex, strWhere, " order by SD_PublishDate desc ", " XYV_Demand ", " SD_ID,SD_Title,SD_PublishDate,SD_IsSupply,SD_ClickNum,SD_Flag,MT_ID,MT_Name,SD_EndDate,SD_MessageNum ", " SD_ID ");          
        
        }
        /// <summary>
        /// Returns true only when the trimmed id parses as a 64-bit integer and XYV_Demand has a
        /// row with that SD_ID and the current user's U_ID. Blank or non-numeric ids return false
        /// without running a query.
        /// </summary>
        private bool IsOwnDemand(string id)
        {
            Int64 sdid;
            if (!Int64.TryParse(id.Trim(), out sdid))
            {
                return false;
            }
            return Function.GetRows(" XYV_Demand ", "SD_ID", " where SD_ID=" + sdid.ToString() + " and U_ID=" + userinfo.userid.ToString()) > 0;
        }
        /// <summary>
        /// 得到信息图片翻页链接
        /// </summary>
        /// <param name="strInfoId"></param>
        /// <returns></returns>
        protected string GetInfoImgHref(string strInfoId)
        {
            // Converts the id text and asks the base overload for the image paging link of the
            // i_demand table.
            Int64 infoid = MyConvert.GetInt64(strInfoId);
            return GetInfoImgHref("i_demand", infoid);
 
        }





    }
}
