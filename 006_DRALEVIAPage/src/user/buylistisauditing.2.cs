/*
 * Lists the signed-in user's demand posts in one module that are still running and whose
 * AuditingState is null, and deletes selected posts when asked. OnLoad picks the module from the
 * "ename" query value, handles a delete POST, and then always calls BindDate. BindDate calls
 * InitParam to read the type filter, the keyword and the page number. It then computes four
 * per-state counts for the template and loads one page of rows into infolist. Before
 * Demand.Deletes runs, the posted ids go through GetOwnDemandIds, so only rows whose U_ID is the
 * current user are deleted.
 */
using System;
using System.Data;
using System.Configuration;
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
namespace DRALEVIA.Page.user
{
    /// <summary>
    /// 待审核求购信息列表
    /// </summary>
    public class buylistisauditing : UserBasePage
    {
        #region 声明和初始化页面参数

        /// <summary>
        /// 消息
        /// </summary>
        private string message = "";
        /// <summary>
        /// 求购类型
        /// </summary>
        protected string infotype = "all";
        /// <summary>
        /// 求购关键字
        /// </summary>
        protected string key = "";
        /// <summary>
        /// 图片
        /// </summary>
        protected string infoimg = "";
        #endregion

        public string PauseCount = "";
        /// <summary>
        /// Configuration entry for the current module, looked up from pageinfo.ModuleFlag in
        /// OnLoad.
        /// </summary>
        protected DRALEVIA.Configuration.ModuleInfo module;
        #region override=========================
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.OnLoadEvents = "businessinfo();";

            string modulename = "";
            // An absent or empty "ename" falls back to the "machining" module. The chosen name is
            // kept in pageinfo.ModuleFlag because BindDate filters on it and every redirect and
            // pager URL sends it back as ename.
            modulename = XYRequest.GetQueryString("ename");
            if (modulename == "")
            {
                modulename = "machining";
            }
            pageinfo.ModuleFlag = modulename;
            module = this.moduleConfig.GetItem(modulename);
            this.pageinfo.PageTitle = this.moduleConfig.GetItem(modulename).CName + "列表";

            if (XYRequest.IsPost())
            {
                string info = XYRequest.GetFormString("SupplyInfo");
                string Supply = XYRequest.GetFormString("Supply");
                // A POST deletes only when its "Supply" value is the delete text. Any other POST
                // falls through to BindDate, where InitParam reads it as a filter submission.
                if (Supply == "删除")
                {
                    // The posted comma-separated SD_ID list is cut down to the user's own ids. If
                    // none remain, nothing is deleted and message stays empty.
                    string SID = GetOwnDemandIds(XYRequest.GetFormString("SD_ID"), userinfo.userid);
                    if (SID != "")
                    {
                        DRALEVIA.Business.Demand l = new DRALEVIA.Business.Demand();
                        int ret = 0;
                        ret = l.Deletes(SID);
                        // Deletes returning zero or more counts as success; only a negative result
                        // reports failure.
                        if (ret >= 0)
                        {
                            message = "删除成功！";
                        }
                        else
                        {
                            message = "删除失败！";
                        }

                    }
                    string url = "<a href=\"" + config.WebURL + "user/buylistisauditing." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "\">" + message + "</a>";
                    // The message box links back to this list with the same module, so the user
                    // returns to it after the delete.
                    GotoMsgBoxPage(url, config.WebURL + "user/buylistisauditing." + config.Suffix + "?ename=" + pageinfo.ModuleFlag);
                }

            }
            // Runs on every request, including a delete POST, so the counts and the list show the
            // state after any deletion.
            BindDate(userinfo.userid);
        }
        #endregion

        /// <summary>
        /// 初始化页面参数
        /// </summary>
        private void InitParam()
        {
            //默认型类为"所有"
            this.infotype = "all";

            // A POST is treated as a new search: filters come from the form and paging restarts.
            if (XYRequest.IsPost())
            {
                infotype = XYRequest.GetFormString("infotype");
                key = XYRequest.GetFormString("key").Trim();
                pageinfo.PageIndex = 1; //一定要先post再获取页码信息
            }
            else
            {
                pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
                infotype = XYRequest.GetQueryString("infotype");
                // On GET, the filters come from the pager links that BindDate builds. The key was
                // JSEscape-encoded there, so it is JSunescape-decoded here.
                key = DRALEVIA.Core.Utils.JSunescape(XYRequest.GetQueryString("key")).Trim();
            }
            pageinfo.PageSize = 20;

        }
        /// <summary>
        /// Current page of rows for the template, filled by BindDate.
        /// </summary>
        public DataTable infolist;
        /// <summary>
        /// Per-state counts set by BindDate for the template. Each one counts SD_ID rows of
        /// XYV_Demand for this user and module.
        /// </summary>
        public int auditedcount;
        public int notauditedcount;
        public int auditingcount;
        public int datedcount;
        public int SumCount;
        public int summessage;
        public void BindDate(long userID)
        {
            InitParam();
            // Single quotes are doubled so the module name can sit inside a quoted SQL literal.
            string moduleFlag = pageinfo.ModuleFlag.Replace("'", "''");
           
            // Rows count only while SD_EndDate is later than the current server time.
            // AuditingState 1 goes to auditedcount, null to auditingcount and 0 to
            // notauditedcount.
            this.auditedcount = DRALEVIA.Core.Function.GetRows(" XYV_Demand ", "SD_ID", " where SD_EndDate>'" + System.DateTime.Now + "' and AuditingState=1 and U_ID=" + userID.ToString() + " and moduleName='" + moduleFlag + "'");
            this.auditingcount = DRALEVIA.Core.Function.GetRows(" XYV_Demand ", "SD_ID", " where  SD_EndDate>'" + System.DateTime.Now + "' and AuditingState is null and U_ID=" + userID.ToString() + " and moduleName='" + moduleFlag + "'");
            this.notauditedcount = DRALEVIA.Core.Function.GetRows(" XYV_Demand ", "SD_ID", " where SD_EndDate>'" + System.DateTime.Now + "' and AuditingState=0 and U_ID=" + userID.ToString() + " and moduleName='" + moduleFlag + "'");
            // datedcount counts rows already past SD_EndDate, whatever their AuditingState.
            this.datedcount = DRALEVIA.Core.Function.GetRows("XYV_Demand", "SD_ID", " where SD_EndDate<'" + System.DateTime.Now + "' and U_ID=" + userID.ToString() + " and moduleName='" + moduleFlag + "'");
            string strWhere ;
           // The list uses the same conditions as auditingcount: not expired, AuditingState null,
           // this user and this module.
           strWhere = " SD_EndDate>'" + System.DateTime.Now + "'  and AuditingState is null and U_ID=" + userID.ToString()  + " and moduleName='" + moduleFlag + "'";
            // An empty or "all" type adds no SD_Flag filter. Any other value goes through
            // MyConvert.GetInt32, so only a number enters the SQL.
            if (infotype != "" && infotype != "all")
            {
                strWhere += " and  SD_Flag=" + MyConvert.GetInt32(infotype);
            }
            if (key != "")
            {
                // The keyword is a substring match on SD_Title with single quotes doubled; for key
                // "pipe" the clause is SD_Title like '%pipe%'.
                strWhere += "  and SD_Title like '%" + key.Replace("'", "''") + "%'";
            }
            int rtotal = 0;
            // Fetches PageSize rows of the requested page, ordered by SD_PublishDate descending.
            // The total number of matches comes back through rtotal for the pager.
            infolist = DRALEVIA.Business.Utils.GetPaginationData("XYV_Demand", "SD_ID", "SD_ID,SD_Title,SD_PublishDate,SD_IsSupply,SD_ClickNum,SD_Flag,MT_ID,MT_Name,SD_EndDate,SD_MessageNum", "SD_PublishDate desc", strWhere, pageinfo.PageSize,
                                          pageinfo.PageIndex, out rtotal);
            pageinfo.TotalRecord = rtotal;
            // Pager links repeat ename, infotype and the JSEscape-encoded key, so a GET to another
            // page rebuilds the same filter in InitParam.
            this.SetPagination(pageinfo.PageIndex, config.WebURL + "user/buylistisauditing." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "&infotype=" + infotype + "&key=" + DRALEVIA.Core.Utils.JSEscape(key), pageinfo.TotalRecord, pageinfo.PageSize);
        }

        /// <summary>
        /// 取出属于该用户的求购信息编号
        /// </summary>
        private string GetOwnDemandIds(string ids, long userID)
        {
            string result = "";
            // Each part is trimmed and must parse as a long, and one count query per id checks
            // that the row belongs to userID. Example: "12, x,15" where the user owns only 12
            // yields "12". An empty string yields "". Duplicates are kept, so "5,5" yields "5,5".
            foreach (string part in ids.Split(','))
            {
                long id;
                if (!long.TryParse(part.Trim(), out id))
                {
                    continue;
                }
                if (DRALEVIA.Core.Function.GetRows("XYV_Demand", "SD_ID", " where SD_ID=" + id.ToString() + " and U_ID=" + userID.ToString()) > 0)
                {
                    // The separator is added only after the first kept id, so the result has no
                    // leading comma.
                    result += (result == "" ? "" : ",") + id.ToString();
                }
            }
            return result;
        }

        /// <summary>
        /// 获取求购图片地址
        /// </summary>
        protected string GetInfoImgHref(string strInfoId)
        {
            // The id string is converted to long and passed to the two-argument overload together
            // with "i_demand".
            long infoId = MyConvert.GetInt64(strInfoId);
            return GetInfoImgHref("i_demand", infoId);
        }
    }
}
