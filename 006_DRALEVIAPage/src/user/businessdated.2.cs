/*
 * Lists a member's expired entries of one module from XYV_InviteBusinessmanInfo and lets the
 * member delete or republish them. OnLoad picks the module from ename, with "investment" as the
 * default. It handles a POSTed delete or republish, then calls BindData. BindData reads the filter
 * through InitParam, counts the member's entries by audit and expiry state, and pages the expired
 * rows newest first. ToIdScope normalises comma id lists before they reach the business layer.
 */
using System;
using DRALEVIA.Page;
using DRALEVIA.Core;
using DRALEVIA.Label;
using DRALEVIA.Business;
using System.Data;
using DRALEVIA.Configuration;
using DRALEVIA.Model;

namespace DRALEVIA.Page.user
{
    public class businessdated : UserBasePage
    {
        public DataTable infolist;
        public string PauseCount = "";
        /// <summary>
        /// auditedcount, auditingcount and notauditedcount count unexpired entries with
        /// AuditingState 1, null and 0; datedcount counts expired ones. BindData fills all four.
        /// </summary>
        public int auditedcount;
        public int notauditedcount;
        public int auditingcount;
        public int datedcount;
        public int SumCount;
        public int summessage;
        public ModuleInfo module;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            pageinfo.OnLoadEvents = "businessinfo();";
            string moduleName = "";
            moduleName = XYRequest.GetQueryString("ename");
            if (moduleName == "")
            {
                moduleName = "investment";
            }

            // ModuleFlag carries the module name into the SQL filters and every link back to this
            // list.
            pageinfo.ModuleFlag = moduleName;

            module = moduleConfig.GetItem(moduleName);
            pageinfo.PageTitle = module.CName + "列表";
            if (pageinfo.IsPost)
            {
                string strMsg = "";
                // sd_id is the comma list of ticked entry ids.
                string IBI_ID_Scope = XYRequest.GetFormString("sd_id");
                if (XYRequest.GetFormString("business") == "删除")
                {
                    // The ids go through OwnIds with the view and key column. An empty result sets
                    // count to -1 and shows the failure message without calling DeleteEntities.
                    IBI_ID_Scope = OwnIds(IBI_ID_Scope, "XYV_InviteBusinessmanInfo", "IBI_ID");
                    int count = IBI_ID_Scope == "" ? -1 : DeleteEntities(IBI_ID_Scope);
                    if (count >= 0)
                    {
                        strMsg = "删除成功！";
                    }
                    else
                    {
                        strMsg = "删除失败！";
                    }
                    GotoMsgBoxPage("<a href=\"" + config.WebURL + "user/businessdated." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "\">" + strMsg + "</a>", config.WebURL + "user/businessdated." + config.Suffix + "?ename=" + pageinfo.ModuleFlag);
                }
                else if (!(XYRequest.GetFormString("submit_search") == "查询") && XYRequest.GetFormString("setadd") == "重发")
                {
                    string strIBI_ID = XYRequest.GetFormString("SD_ID");
                    if (strIBI_ID != "")
                    {
                        string[] Array;
                        Array = strIBI_ID.Split(',');
                        for (int i = 0; i < Array.Length; i++)
                        {
                            long ibiId = Convert.ToInt64(Array[i].ToString());
                            // Ids that do not belong to the logged-in user are skipped, so only
                            // the member's own rows are updated.
                            if (Function.GetRows("XYV_InviteBusinessmanInfo", "IBI_ID", " where IBI_ID=" + ibiId + " and U_ID=" + userinfo.userid) <= 0)
                            {
                                continue;
                            }
                            string tableFilter = " where IBI_ID=" + ibiId;
                            DRALEVIA.Model.InviteBusinessmanInfo invitebusinessmaninfo = new DRALEVIA.Model.InviteBusinessmanInfo();
                            invitebusinessmaninfo = new DRALEVIA.Business.InviteBusinessmanInfo().GetItem(ibiId);
                            // Republishing writes to the i_InviteBusinessmanInfo table, not the
                            // view. It sets the publish date to now and the end time to now plus
                            // UseFulDate days, so 30 days from the 1st ends on the 31st.
                            int count2 = Function.UpdateSD_refurbish("i_InviteBusinessmanInfo", tableFilter, "IBI_PublishDate='" + Utils.GetDateTime() + "' , IBI_EndTime='" + System.DateTime.Now.AddDays(invitebusinessmaninfo.UseFulDate) + "'");
                            // strMsg holds the result of the last processed id only; if every id
                            // is skipped, it stays empty.
                            if (count2 >= 0)
                            {
                                strMsg = "您选择的信息已被重发！";
                            }
                            else
                            {
                                strMsg = "您选择的信息重发失败！";
                            }
                        }
                        // The message comes once, after every item (the message box ends the request).
                        GotoMsgBoxPage("<a href=\"" + config.WebURL + "user/businessdated." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "\">" + strMsg + "</a>", config.WebURL + "user/businessdated." + config.Suffix + "?ename=" + pageinfo.ModuleFlag);
                    }
                }
            }
            BindData();
        }
        /// <summary>
        /// On a POST the filter comes from the form and paging resets to page 1. On a GET it comes
        /// from the query string, with key unescaped to match the JSEscape in the paging link.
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

        protected string infotype = "all";
        protected string key = "";

        public void BindData()
        {
            InitParam();
            // Quotes in the module name are doubled so it stays inside its SQL string literal.
            string moduleFlag = (pageinfo.ModuleFlag ?? "").Replace("'", "''");
            auditedcount = Function.GetRows(" XYV_InviteBusinessmanInfo ", "IBI_ID", " where  IBI_EndTime>='" + System.DateTime.Now + "' and AuditingState=1 and U_ID=" + userinfo.userid + " and ModuleName='" + moduleFlag + "'");
            auditingcount = Function.GetRows(" XYV_InviteBusinessmanInfo ", "IBI_ID", " where  IBI_EndTime>='" + System.DateTime.Now + "'  and AuditingState is null and U_ID=" + userinfo.userid + " and ModuleName='" + moduleFlag + "'");
            notauditedcount = Function.GetRows(" XYV_InviteBusinessmanInfo ", "IBI_ID", " where IBI_EndTime>='" + System.DateTime.Now + "' and  AuditingState=0 and U_ID=" + userinfo.userid + " and ModuleName='" + moduleFlag + "'");
            datedcount = Function.GetRows("XYV_InviteBusinessmanInfo", "IBI_ID", " where IBI_EndTime<'" + System.DateTime.Now + "' and U_ID=" + userinfo.userid + " and moduleName='" + moduleFlag + "'");
            // The list shows only expired entries, the same set datedcount counts before the type
            // and key filters.
            string strWhere = " where IBI_EndTime<'" + System.DateTime.Now + "' and  U_ID=" + userinfo.userid + " and ModuleName='" + moduleFlag + "'";

            // An empty or "all" infotype adds no filter; any other value is read as a number and
            // matched against IBI_Sign.
            if (infotype != "" && infotype != "all")
            {
                strWhere += " and  IBI_Sign=" + MyConvert.GetInt32(infotype);
            }
            if (key != "")
            {
                strWhere += "  and IBI_Title like '%" + key.Replace("'", "''") + "%'";
            }
            // PageCount holds the matching row count here and goes to SetPagination as the total,
            // with PageSize.
            pageinfo.PageCount = Function.GetRows(" XYV_InviteBusinessmanInfo ", "IBI_ID", strWhere);

            SetPagination(pageinfo.PageIndex, "" + config.WebURL + "user/businessdated." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "&infotype=" + infotype + "&key=" + DRALEVIA.Core.Utils.JSEscape(key), pageinfo.PageCount, pageinfo.PageSize);

            // Rows are ordered by publish date, newest first, with IBI_ID as the paging key.
            infolist = Function.GetPages(pageinfo.PageSize, pageinfo.PageIndex, strWhere, " order by IBI_PublishDate desc ", " XYV_InviteBusinessmanInfo ", "IBI_Title,IBI_Sign,IBI_ID,IBI_PublishDate,IBI_Pause,IBI_ClickNum," +
                    "IBI_MessageNum,IT_ID,IBI_ClickNum,IBI_EndTime,IT_Name", " IBI_ID ");
        }
        public int SetPause(string IBI_ID_Scope)
        {
            // SetPause passes false and SetIsPause passes true to UpdateEntityState; both
            // normalise the ids first.
            return new DRALEVIA.Business.InviteBusinessmanInfo().UpdateEntityState(false, ToIdScope(IBI_ID_Scope));
        }
        private int SetIsPause(string IBI_ID_Scope)
        {
            return new DRALEVIA.Business.InviteBusinessmanInfo().UpdateEntityState(true, ToIdScope(IBI_ID_Scope));
        }
        public int DeleteEntities(string IBI_ID_Scope)
        {
            return new DRALEVIA.Business.InviteBusinessmanInfo().Delete(ToIdScope(IBI_ID_Scope));
        }
        /// <summary>
        /// Splits on commas, drops empty parts, converts each trimmed part with GetInt64 and joins
        /// again, so "3, 12,,5" becomes "3,12,5". Null or empty input is returned as it is.
        /// </summary>
        private static string ToIdScope(string idScope)
        {
            if (string.IsNullOrEmpty(idScope))
            {
                return idScope;
            }
            string[] parts = idScope.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = MyConvert.GetInt64(parts[i].Trim()).ToString();
            }
            return string.Join(",", parts);
        }
        protected string GetInfoImgHref(string strInfoId)
        {
            long infoId = MyConvert.GetInt64(strInfoId);
            // The string id is converted and passed to the base overload together with the table
            // name.
            return GetInfoImgHref("i_invitebusinessmaninfo", infoId);
        }
    }
}
