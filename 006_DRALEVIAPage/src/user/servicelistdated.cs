/*
 * Lists a user's service-type entries for one module, chosen by the ename query value, and handles
 * delete, resend and search posts. OnLoad picks the module, then branches on which posted button
 * caption matches. Delete and resend show a message page, and every branch except an unmatched
 * post ends in BindData. BindData calls InitParam first to read the filter and page state. It then
 * fills four status counts and one page of rows whose S_EndTime is already past, filtered by type
 * and title keyword. The pager URL carries ename, infotype and key, so the GET branch of InitParam
 * can read them back on later pages.
 */
namespace DRALEVIA.Page.user
{
    using System;
    using System.Data;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using DRALEVIA.Business;
    using DRALEVIA.Configuration;
    using DRALEVIA.Core;
    using DRALEVIA.Model;
    
    public class servicelistdated : UserBasePage
    {
        public DataTable infolist;
        /// <summary>
        /// auditedcount, notauditedcount, auditingcount and datedcount are filled by BindData for
        /// the markup and count entries by review state or expiry.
        /// </summary>
        public int auditedcount;
        public int notauditedcount;
        public int auditingcount;
        public int datedcount;
        /// <summary>
        /// infotype and key are the current filters; InitParam sets them from the form on a post
        /// and from the query string otherwise.
        /// </summary>
        protected string infotype = "all";
        protected string key = "";
        protected string infoimg = "";
        private string[] ids;

        /// <summary>
        /// Settings of the chosen module; its CName builds the page title.
        /// </summary>
        public ModuleInfo module;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.pageinfo.OnLoadEvents = "businessinfo();";
            string queryString = "";
            queryString = XYRequest.GetQueryString("ename");
            // Without an ename value the page falls back to the "service" module.
            if (queryString == "")
            {
                queryString = "service";
            }
            this.pageinfo.ModuleFlag = queryString;
            this.module = this.moduleConfig.GetItem(queryString);
            this.pageinfo.PageTitle = this.module.CName + "列表";
            if (XYRequest.IsPost())
            {
                string msgboxtext = "";
                // The branches are checked in order: delete, then resend, then search. Each of the
                // first two returns once it has rebound the list.
                if (XYRequest.GetFormString("surrogate") == "删除")
                {
                    string formString = XYRequest.GetFormString("SD_ID");
                    if (formString != "")
                    {
                        int result = 0;
                        // The SD_ID form value is the comma-separated list of checked IDs, passed
                        // whole to Deletes. A result of zero or more counts as success.
                        result = new ServiceInfo().Deletes(formString);
                        if (result >= 0)
                        {
                            msgboxtext = "删除成功！";
                        }
                        else
                        {
                            msgboxtext = "删除失败！";
                        }
                        // The link and the redirect URL both keep ename, so the user comes back to
                        // the same module's list.
                        string[] msgParts = new string[9];
                        msgParts[0] = "<a href=\"";
                        msgParts[1] = this.config.WebURL;
                        msgParts[2] = "user/servicelistdated.";
                        msgParts[3] = this.config.Suffix;
                        msgParts[4] = "?ename=";
                        msgParts[5] = this.pageinfo.ModuleFlag;
                        msgParts[6] = "\">";
                        msgParts[7] = msgboxtext;
                        msgParts[8] = "</a>";
                        string[] urlParts = new string[5];
                        urlParts[0] = this.config.WebURL;
                        urlParts[1] = "user/servicelistdated.";
                        urlParts[2] = this.config.Suffix;
                        urlParts[3] = "?ename=";
                        urlParts[4] = this.pageinfo.ModuleFlag;
                        base.GotoMsgBoxPage(string.Concat(msgParts), string.Concat(urlParts));
                    }
                    // BindData runs even when no IDs were checked, so the list is still shown.
                    this.BindData();
                    return;
                }
                if (XYRequest.GetFormString("setadd") == "重发")
                {
                    string selectedIds = XYRequest.GetFormString("SD_ID");
                    if (selectedIds != "")
                    {
                        // Each checked ID is handled separately. Convert.ToInt64 throws on a part
                        // that is not a number, such as an empty part left by a trailing comma.
                        string[] idArray = selectedIds.Split(new char[] { ',' });
                        for (int i = 0; i < idArray.Length; i++)
                        {
                            string condition = " where S_ID=" + Convert.ToInt64(idArray[i]);
                            ServiecInfo serviceinfo = new ServiecInfo();
                            // The stored record supplies UseFulDate, the number of days the
                            // renewed entry stays valid.
                            serviceinfo = new ServiceInfo().GetItem(Convert.ToInt64(idArray[i].ToString()));

                            // Resending sets S_AddTime to now and S_EndTime to now plus UseFulDate
                            // days. For example, with UseFulDate 30, an entry resent now ends 30
                            // days from now.
                            int updateResult = Function.UpdateSD_refurbish("i_ServiceInfo", condition, "S_AddTime='" + Utils.GetDateTime() + "' ,S_EndTime='" + DateTime.Now.AddDays((double)serviceinfo.UseFulDate) + "'");
                            if (updateResult >= 0)
                            {
                                msgboxtext = "您选择的信息已被重发！";
                            }
                            else
                            {
                                msgboxtext = "您选择的信息重发失败！";
                            }
                            string[] msgParts = new string[9];
                            msgParts[0] = "<a href=\"";
                            msgParts[1] = this.config.WebURL;
                            msgParts[2] = "user/servicelistdated.";
                            msgParts[3] = this.config.Suffix;
                            msgParts[4] = "?ename=";
                            msgParts[5] = this.pageinfo.ModuleFlag;
                            msgParts[6] = "\">";
                            msgParts[7] = msgboxtext;
                            msgParts[8] = "</a>";
                            string[] urlParts = new string[5];
                            urlParts[0] = this.config.WebURL;
                            urlParts[1] = "user/servicelistdated.";
                            urlParts[2] = this.config.Suffix;
                            urlParts[3] = "?ename=";
                            urlParts[4] = this.pageinfo.ModuleFlag;
                            // This call sits inside the loop, so it runs once for each selected
                            // ID, using the message from that ID's update.
                            base.GotoMsgBoxPage(string.Concat(msgParts), string.Concat(urlParts));
                        }
                    }
                    this.BindData();
                    return;
                }
                // A search post rebinds through InitParam, which reads infotype and key from the
                // form and resets to page 1. A post matching no button leaves infolist unset.
                if (XYRequest.GetFormString("submit_search") == "查询")
                {
                    this.BindData();
                }
            }
            else
            {
                this.BindData();
            }
        }

        /// <summary>
        /// On a post the page index goes back to 1 so a new filter starts at the first page. On a
        /// GET the key is unescaped with JSunescape, the reverse of the JSEscape applied to the
        /// pager URL.
        /// </summary>
        private void InitParam()
        {
            this.infotype = "all";
            if (XYRequest.IsPost())
            {
                this.infotype = XYRequest.GetFormString("infotype");
                this.key = XYRequest.GetFormString("key").Trim();
                this.pageinfo.PageIndex = 1;
            }
            else
            {
                this.pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
                this.infotype = XYRequest.GetQueryString("infotype");
                this.key = Utils.JSunescape(XYRequest.GetQueryString("key")).Trim();
            }
            this.pageinfo.PageSize = 20;
        }

        public void BindData()
        {
            this.InitParam();
            // Single quotes are doubled so the module flag can sit inside the quoted SQL literals
            // below.
            string moduleFlag = this.pageinfo.ModuleFlag.Replace("'", "''");
            string TVName = " XYV_ServiceInfo ";
            string tKeyField = "S_ID";
            string[] auditedParts = new string[7];
            // The first three counts take entries still running (S_EndTime later than now) and
            // split them by AuditingState: 1, null, or 0.
            auditedParts[0] = " where S_EndTime>'";
            DateTime now = DateTime.Now;
            auditedParts[1] = now.ToString();
            auditedParts[2] = "' and AuditingState=1 and U_ID=";
            auditedParts[3] = this.userinfo.userid.ToString();
            auditedParts[4] = " and moduleName='";
            auditedParts[5] = moduleFlag;
            auditedParts[6] = "'";
            this.auditedcount = Function.GetRows(TVName, tKeyField, string.Concat(auditedParts));
            string tVName2 = " XYV_ServiceInfo ";
            string tKeyField2 = "S_ID";
            string[] auditingParts = new string[7];
            auditingParts[0] = " where S_EndTime>'";
            now = DateTime.Now;
            auditingParts[1] = now.ToString();
            auditingParts[2] = "' and AuditingState is null and U_ID=";
            auditingParts[3] = this.userinfo.userid.ToString();
            auditingParts[4] = " and moduleName='";
            auditingParts[5] = moduleFlag;
            auditingParts[6] = "'";
            this.auditingcount = Function.GetRows(tVName2, tKeyField2, string.Concat(auditingParts));
            string tVName3 = " XYV_ServiceInfo ";
            string tKeyField3 = "S_ID";
            string[] notAuditedParts = new string[7];
            notAuditedParts[0] = " where S_EndTime>'";
            now = DateTime.Now;
            notAuditedParts[1] = now.ToString();
            notAuditedParts[2] = "' and AuditingState=0 and U_ID=";
            notAuditedParts[3] = this.userinfo.userid.ToString();
            notAuditedParts[4] = " and moduleName='";
            notAuditedParts[5] = moduleFlag;
            notAuditedParts[6] = "'";
            this.notauditedcount = Function.GetRows(tVName3, tKeyField3, string.Concat(notAuditedParts));
            string tVName4 = "XYV_ServiceInfo";
            string tKeyField4 = "S_ID";
            string[] datedParts = new string[7];
            // datedcount takes every entry of this user and module whose S_EndTime is already
            // past, whatever its review state.
            datedParts[0] = " where S_EndTime<'";
            now = DateTime.Now;
            datedParts[1] = now.ToString();
            datedParts[2] = "' and U_ID=";
            datedParts[3] = this.userinfo.userid.ToString();
            datedParts[4] = " and moduleName='";
            datedParts[5] = moduleFlag;
            datedParts[6] = "'";
            this.datedcount = Function.GetRows(tVName4, tKeyField4, string.Concat(datedParts));
            // The listed rows use the same expiry filter as datedcount; the type and keyword
            // filters below then narrow it.
            string[] whereParts = new string[7];
            whereParts[0] = " where S_EndTime<'";
            now = DateTime.Now;
            whereParts[1] = now.ToString();
            whereParts[2] = "' and U_ID=";
            whereParts[3] = this.userinfo.userid.ToString();
            whereParts[4] = " and moduleName='";
            whereParts[5] = moduleFlag;
            whereParts[6] = "'";
            string strWhere = string.Concat(whereParts);
            // Empty or "all" means no type filter. Any other value is converted to a number and
            // matched against S_Flag.
            if ((this.infotype != "") && (this.infotype != "all"))
            {
                strWhere = strWhere + " and  S_Flag=" + MyConvert.GetInt64(this.infotype);
            }
            if (this.key != "")
            {
                // The keyword is a substring match on S_Title, with single quotes doubled as for
                // the module flag.
                strWhere = strWhere + "  and S_Title like '%" + this.key.Replace("'", "''") + "%'";
            }
            // PageCount holds the number of matching rows and is passed to SetPagination as the
            // total.
            this.pageinfo.PageCount = Function.GetRows(" XYV_ServiceInfo ", "S_ID", strWhere);
            int pageIndex = this.pageinfo.PageIndex;
            string[] urlParts = new string[10];
            urlParts[0] = "";
            urlParts[1] = this.config.WebURL;
            urlParts[2] = "user/servicelistdated.";
            urlParts[3] = this.config.Suffix;
            urlParts[4] = "?ename=";
            urlParts[5] = this.pageinfo.ModuleFlag;
            urlParts[6] = "&infotype=";
            urlParts[7] = this.infotype;
            urlParts[8] = "&key=";
            urlParts[9] = Utils.JSEscape(this.key);
            this.SetPagination(pageIndex, string.Concat(urlParts), this.pageinfo.PageCount, this.pageinfo.PageSize);
            // The page query uses the same where clause as the count above, ordered by newest
            // S_AddTime, and fetches only the columns the list shows.
            this.infolist = Function.GetPages(this.pageinfo.PageSize, this.pageinfo.PageIndex, strWhere, " order by S_AddTime desc ", " XYV_ServiceInfo ", "S_Title,S_ID,S_Flag,S_AddTime,S_Pause,S_ClickNum,S_MessageNum,ST_ID,S_EndTime,ST_Name", " S_ID ");
        }
        /// <summary>
        /// Converts the string ID with MyConvert.GetInt64 and asks the base page for the image link
        /// of that i_serviceinfo row.
        /// </summary>
        protected string GetInfoImgHref(string strInfoId)
        {
            long infoId = MyConvert.GetInt64(strInfoId);
            return base.GetInfoImgHref("i_serviceinfo", infoId);
        }
    }
}
