/*
 * User-centre page listing the logged-in user's invite-businessman entries for the module given by
 * ename, defaulting to "investment". It shows entries that have not expired and are marked
 * A_IsAudited=0. On a post whose "business" field is "删除", it deletes the ids from the sd_id field
 * and shows a message box linking to the business list. BindData then runs on every request:
 * InitParam reads the filter, four state counts fill the summary fields, and a filtered page fills
 * infolist. SetPause and SetIsPause call UpdateEntityState with false and true respectively.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DRALEVIA.Template;
using DRALEVIA.Core;
using DRALEVIA.Business;
using DRALEVIA.Cache;
using DRALEVIA.Configuration;
using DRALEVIA.Plugin.Payment;
using DRALEVIA.Plugin.Payment.yeepay;
using DRALEVIA.Model;
using DRALEVIA.Plugin.Payment.TrustPay;
namespace DRALEVIA.Page.user
{
    public class businessnotaudtiinglist : UserBasePage
    {
        public String PauseCount = "";
        protected string infotype = "all";
        protected string key = "";
        public int auditedcount;
        public int notauditedcount;
        public int auditingcount;
        public int datedcount;
        public int summessage;
        public DataTable infolist;
        public ModuleInfo module;
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.OnLoadEvents = "businessinfo();";
            string module_flag = "";
            module_flag = XYRequest.GetQueryString("ename");
            if (module_flag == "")
            {
                module_flag = "investment";
            }
            pageinfo.ModuleFlag = module_flag;
            module = moduleConfig.GetItem(module_flag);
            pageinfo.PageTitle = moduleConfig.GetItem(module_flag).CName + "列表";
            #region 操作处理
            if (pageinfo.IsPost)
            {
                string message = "";

                string IBI_ID = XYRequest.GetFormString("sd_id");

                // The action is chosen by comparing the submitted button value with its label
                // text.
                if (XYRequest.GetFormString("business") == "删除")
                {
                    int delnum = DeleteEntities(IBI_ID);
                    // Any result of zero or more counts as success, including zero deleted rows.
                    if (delnum >= 0)
                    {
                        message = "删除成功！";
                    }
                    else
                    {
                        message = "删除失败！";
                    }
                    GotoMsgBoxPage("<a href=\"" + config.WebURL + "user/businesslist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "\">" + message + "</a>", config.WebURL + "user/businesslist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag);
                }
                else if (XYRequest.GetFormString("submit_search") == "查询")
                {
                }
            }
            #endregion
            // Runs after the post handling as well, so counts and the list reflect any deletion
            // just made.
            BindData();
        }
        #region 设置查询条件
        /// <summary>
        /// On a post the filter comes from the form and the page resets to 1, so a new search
        /// starts at the first page. On a GET it comes from the query string, with key JS-unescaped
        /// to undo the JSEscape used in the pager URL. The page size is fixed at 20.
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
        #endregion

        public void BindData()
        {
            InitParam();
            string moduleName = (pageinfo.ModuleFlag ?? "").Replace("'", "''");
            // Each count is limited to this user and module. End times later than now count as
            // live, split by A_IsAudited = 1, null (pending) or 0. The expired count ignores audit
            // state.
            auditedcount = Function.GetRows(" XYV_InviteBusinessmanInfo ", "IBI_ID", " where  IBI_EndTime>'" + DateTime.Now + "' and A_IsAudited=1 and U_ID=" + userinfo.userid + " and moduleName='" + moduleName + "'");
            auditingcount = Function.GetRows(" XYV_InviteBusinessmanInfo ", "IBI_ID", " where IBI_EndTime>'" + DateTime.Now + "' and A_IsAudited is null and U_ID=" + userinfo.userid + " and moduleName='" + moduleName + "'");
            notauditedcount = Function.GetRows(" XYV_InviteBusinessmanInfo ", "IBI_ID", " where IBI_EndTime>'" + DateTime.Now + "' and A_IsAudited=0 and U_ID=" + userinfo.userid + " and moduleName='" + moduleName + "'");
            datedcount = Function.GetRows("XYV_InviteBusinessmanInfo", "IBI_ID", " where IBI_EndTime<'" + DateTime.Now + "' and U_ID=" + userinfo.userid + " and moduleName='" + moduleName + "'");

            // The list itself holds only unexpired entries with A_IsAudited=0.
            string ConditionSql = " where  IBI_EndTime>'" + DateTime.Now + "' and A_IsAudited=0 and  U_ID=" + userinfo.userid + " and moduleName='" + moduleName + "'";
            if (infotype != "" && infotype != "all")
            {
                // infotype passes through MyConvert.GetInt32, so only a number reaches the SQL:
                // "2" gives IBI_Sign=2.
                ConditionSql = ConditionSql + " and  IBI_Sign=" + MyConvert.GetInt32(infotype);
            }
            if (key != "")
            {
                // Quotes in the search key are doubled, so "a'b" becomes like '%a''b%'.
                ConditionSql = ConditionSql + "  and IBI_Title like '%" + key.Replace("'", "''") + "%'";
            }

            pageinfo.PageCount = Function.GetRows(" XYV_InviteBusinessmanInfo ", "IBI_ID", ConditionSql);
            // The pager URL carries ename, infotype and the escaped key, so following a page link
            // restores the same filter through InitParam.
            SetPagination(pageinfo.PageIndex, config.WebURL + "user/businessnotaudtiinglist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "&infotype=" + infotype + "&key=" + DRALEVIA.Core.Utils.JSEscape(key), pageinfo.PageCount, pageinfo.PageSize);
            // Loads the current page ordered by IBI_PublishDate descending, keyed on IBI_ID, using
            // the same condition as the count.
            infolist = Function.GetPages(pageinfo.PageSize, pageinfo.PageIndex, ConditionSql, " order by IBI_PublishDate desc ", " XYV_InviteBusinessmanInfo ", "At_Path,S_URL,IBI_Title,IBI_Sign,IBI_ID,IBI_PublishDate,IBI_Pause,IBI_ClickNum,IBI_MessageNum,IT_ID,IBI_ClickNum,IBI_EndTime,IT_Name", " IBI_ID ");
        }

        /// <summary>
        /// 暂停
        /// </summary>
        public int SetPause(string IBI_ID_Scope)
        {
            InviteBusinessmanInfo InviteBI = new InviteBusinessmanInfo();
            return InviteBI.UpdateEntityState(false, IBI_ID_Scope);
        }

        /// <summary>
        /// 启用暂停
        /// </summary>
        private int SetIsPause(string IBI_ID_Scope)
        {
            InviteBusinessmanInfo InviteBI = new InviteBusinessmanInfo();
            return InviteBI.UpdateEntityState(true, IBI_ID_Scope);
        }
        /// <summary>
        /// 删除信息
        /// </summary>
        public int DeleteEntities(string IBI_ID_Scope)
        {
            InviteBusinessmanInfo InviteBI = new InviteBusinessmanInfo();
            return InviteBI.Delete(IBI_ID_Scope);
        }
    }
}
