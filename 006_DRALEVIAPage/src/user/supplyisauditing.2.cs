/*
 * Lists the user's pending (not yet audited, unexpired) supply entries for one module, which is
 * chosen by the "ename" query value and defaults to "offer". Each load fills four status counters,
 * then filters the pending rows by optional info type and title keyword and binds one page of
 * them. A postback either bulk-deletes the selected ids or re-runs the search. InitParam must run
 * before the filter is built, because it decides whether the criteria come from the posted form or
 * from the query string of a pagination link.
 */
using System;
using System.Data;


using DRALEVIA.Template;
using DRALEVIA.Configuration;
using DRALEVIA.Business;
using DRALEVIA.Core;
namespace DRALEVIA.Page.user
{
    public class supplyisauditing : UserBasePage
    {
        public DataTable infolist = null;
        protected string infotype = "all";
        protected string key = "";
        protected string infoimg = "";
        /// <summary>
        /// Per-status totals for the template: audited, pending, rejected and expired entries of
        /// this user and module.
        /// </summary>
        public int auditedcount = 0;
        public int auditingcount = 0;
        public int notauditedcount = 0;
        public int datedcount = 0;
        public string number = "";
        public string audt = "";
        public ModuleInfo module;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.OnLoadEvents = "businessinfo();";
            string strEname = "";
            strEname = XYRequest.GetQueryString("ename");
            if (strEname == "")
                strEname = "offer";
            pageinfo.ModuleFlag = strEname;
            module = moduleConfig.GetItem(strEname);
            // The page title is the module's configured CName followed by the list suffix.
            pageinfo.PageTitle = moduleConfig.GetItem(strEname).CName + "列表";
            if (!XYRequest.IsPost())
            {
                BindData(userinfo.userid);
            }
            else
            {
                string strMsg = "";
                if (XYRequest.GetFormString("Supply") == "删除")
                {
                    string sd_ids = XYRequest.GetFormString("SD_ID");
                    // OwnIds reduces the posted ids against XYV_Supply's SD_ID before deletion; if
                    // none remain, nothing is deleted and no message is shown.
                    sd_ids = OwnIds(sd_ids, "XYV_Supply", "SD_ID");
                    if (sd_ids != "")
                    {
                        int iFlag = 0;
                        Supply si = new Supply();
                        // Deletes takes the whole comma-separated list at once; any non-negative
                        // result counts as success.
                        iFlag = si.Deletes(sd_ids);
                        if (iFlag >= 0)
                        {
                            strMsg = "删除成功！";
                        }
                        else
                        {
                            strMsg = "删除失败！";
                        }
                        this.GotoMsgBoxPage("<a href=\"" + config.WebURL+"user/supplyisauditing." + config.Suffix +"?ename="+pageinfo.ModuleFlag+ "\">" + strMsg + "</a>",config.WebURL + "user/supplyisauditing."+config.Suffix+"?ename="+pageinfo.ModuleFlag);
                        BindData(userinfo.userid);
                    }
                }
                else if (XYRequest.GetFormString("submit_search") == "查询")
                {

                    // Only rebinds; InitParam reads the new criteria from the posted form.
                    BindData(userinfo.userid);
                }
            }
        }
         /// <summary>
        /// 初始化参数
        /// </summary>
        private void InitParam()
        {
            infotype = "all";
            // On postback the criteria come from the form and paging restarts at page 1. On GET
            // they come from the pagination link's query string, where key was JSEscape'd at bind
            // time and is unescaped here.
            if (XYRequest.IsPost())
            {
                infotype = XYRequest.GetFormString("infotype");
                key = XYRequest.GetFormString("key").Trim();
                //第一次查询时加上
                pageinfo.PageIndex = 1;
            }
            else
            {
                pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
                infotype = XYRequest.GetQueryString("infotype");
                key =Utils.JSunescape( XYRequest.GetQueryString("key")).Trim();
            }
            pageinfo.PageSize = 20;
        }
        public void BindData(long userId)
        {
            InitParam();
            // Single quotes are doubled before the module name is embedded in the SQL literals,
            // and a null ModuleFlag becomes an empty name.
            string moduleName = (pageinfo.ModuleFlag ?? "").Replace("'", "''");
            // The first three counters cover unexpired rows only (SD_EndDate after now) and split
            // them by AuditingState: 1 is audited, null is pending, 0 is rejected.
            this.auditedcount = Function.GetRows(" XYV_Supply ", "SD_ID", " where  SD_EndDate>'" + DateTime.Now + "' and  AuditingState=1 and U_ID=" + userId + " and moduleName='" + moduleName + "'");
            this.auditingcount = Function.GetRows(" XYV_Supply ", "SD_ID", " where  SD_EndDate>'" + DateTime.Now + "' and AuditingState is null and U_ID=" + userId + " and moduleName='" + moduleName + "'");
            this.notauditedcount = Function.GetRows(" XYV_Supply ", "SD_ID", " where  SD_EndDate>'" + DateTime.Now + "' and AuditingState=0 and U_ID=" + userId + " and moduleName='" + moduleName + "'");
            // The expired count ignores audit state and takes the user id from userinfo instead of
            // the userId parameter.
            this.datedcount = Function.GetRows("XYV_Supply", "SD_ID", " where SD_EndDate<'" + DateTime.Now + "' and U_ID=" + userinfo.userid + " and moduleName='" + moduleName + "'");
            // The list itself shows only pending rows, matching auditingcount before the extra
            // filters are added.
            string strWhere = " where  SD_EndDate>'" + DateTime.Now + "' and  AuditingState is null and U_ID=" + userId + " and moduleName='" + moduleName + "'";
            if (infotype != "" && infotype != "all")
            {
                // Any infotype other than empty or "all" becomes a numeric SD_Flag filter; for
                // example, "2" appends " and SD_Flag=2".
                strWhere = strWhere + " and  SD_Flag=" + MyConvert.GetInt64(infotype);
            }
            if (key != "")
            {
                // The keyword matches anywhere in SD_Title, with its quotes doubled: "O'Neil" is
                // searched as '%O''Neil%'.
                strWhere = strWhere + "  and SD_Title like '%" + key.Replace("'", "''") + "%'";
            }
            pageinfo.PageCount = Function.GetRows(" XYV_Supply ", "SD_ID", strWhere);
            // The page links carry ename, infotype and the escaped key, so the GET branch of
            // InitParam restores the same filter on later pages.
            SetPagination(pageinfo.PageIndex, "" + config.WebURL + "user/supplyisauditing." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "&infotype=" + infotype + "&key=" + Utils.JSEscape(key), pageinfo.PageCount, pageinfo.PageSize);
            infolist = Function.GetPages(pageinfo.PageSize, pageinfo.PageIndex, strWhere, " order by SD_PublishDate desc ", " XYV_Supply ", "SD_ID,SD_title,sd_publishdate,SD_Flag,SD_IsSupply,SD_ClickNum,isshop,SD_MessageNum,SD_EndDate,SD_Price,PT_Name,P_ID", " SD_ID ");
        }
        protected string GetInfoImgHref(string strInfoId)
        {
            // Converts the id text with GetInt64 and asks the base page for the image link from
            // the i_supply table.
            Int64 int64 = MyConvert.GetInt64(strInfoId);
            return base.GetInfoImgHref("i_supply", int64);
        }
    }
}
