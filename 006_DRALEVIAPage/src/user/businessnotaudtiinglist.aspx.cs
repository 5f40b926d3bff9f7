/*
 * Shows the current user's investment records that were rejected in review (AuditingState=0) and
 * have not yet expired, for one module. It also counts approved, pending, rejected and expired
 * records for the page's summary. On a POST with the business button set to "删除" (delete), the
 * selected ids are deleted and the user is sent back to businesslist. After that, and on any other
 * request that continues, BindData reads the filter and page parameters and loads one page of
 * rows.
 */
using System;
using System.Data;
using DRALEVIA.Configuration;
using DRALEVIA.Core;
using DRALEVIA.Model;
using DRALEVIA.Template;

namespace DRALEVIA.Page.user
{
    public class businessnotaudtiinglist : UserBasePage
    {
        public string PauseCount = "";
        public int auditedcount = 0;
        public int notauditedcount = 0;
        public int auditingcount = 0;
        public int datedcount = 0;
        public int summessage=0;
        protected string infotype = "all";
        protected string key = "";
        protected string infoimg = "";
        public DataTable infolist;
        public ModuleInfo module;

        protected override void OnLoad(EventArgs e)
        {

            base.OnLoad(e);
            pageinfo.OnLoadEvents = "businessinfo();";

            string ename = "";
            ename = XYRequest.GetQueryString("ename");
            // Without an ename the page falls back to the investment module. The value is stored
            // in pageinfo.ModuleFlag, which drives the SQL module filter and every link built
            // here.
            if (ename == "")
            {
                ename = "investment";
            }
            
            pageinfo.ModuleFlag = ename;
            module = moduleConfig.GetItem(ename);
            pageinfo.PageTitle = moduleConfig.GetItem(ename).CName + "列表";

            if (pageinfo.IsPost)
            {
                string msg = "";

                // 发布者 对各类弹出框 条操作
                string InfoIdScope = OwnIds(XYRequest.GetFormString("sd_id"), "XYV_InviteBusinessmanInfo", "IBI_ID");
                //发布者删除信息
                if (XYRequest.GetFormString("business") == "删除")
                {
                    int deletecount = DeleteEntities(InfoIdScope);
                    // Any non-negative count, including 0 rows deleted, is reported as success.
                    if (deletecount >= 0)
                    {
                        msg = "删除成功！";
                    }
                    else
                    {
                        msg = "删除失败！";
                    }
                    GotoMsgBoxPage("<a href=\"" + config.WebURL + "user/businesslist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "\">" + msg + "</a>", config.WebURL + "user/businesslist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "");
                }
            }

            this.BindData();
        }

        private void InitParam()
        {
            infotype = "all";
            // A POST starts a new search at page 1 with form values. A GET takes the page index
            // and filters from the query string, where key was escaped with Utils.JSEscape by the
            // pagination link below.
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
            pageinfo.PageSize = 20;
        }

        public void BindData()
        {
            InitParam();

            // Single quotes are doubled because the module name is placed inside a quoted SQL
            // literal in every condition below.
            string moduleName = (pageinfo.ModuleFlag ?? "").Replace("'", "''");

            // The four counts split records by state: approved (1), pending (null) and rejected
            // (0) among those ending after now, and expired regardless of state. A record whose
            // end time equals now exactly falls into none of them.
            auditedcount = Function.GetRows(" XYV_InviteBusinessmanInfo ", "IBI_ID", " where  IBI_EndTime>'" + System.DateTime.Now + "' and AuditingState=1 and U_ID=" + userinfo.userid + " and moduleName='" + moduleName + "'");
            auditingcount = Function.GetRows(" XYV_InviteBusinessmanInfo ", "IBI_ID", " where IBI_EndTime>'" + System.DateTime.Now + "' and AuditingState is null and U_ID=" + userinfo.userid + " and moduleName='" + moduleName + "'");
            notauditedcount = Function.GetRows(" XYV_InviteBusinessmanInfo ", "IBI_ID", " where IBI_EndTime>'" + System.DateTime.Now + "' and AuditingState=0 and U_ID=" + userinfo.userid + " and moduleName='" + moduleName + "'");
            datedcount = Function.GetRows("XYV_InviteBusinessmanInfo", "IBI_ID", " where IBI_EndTime<'" + System.DateTime.Now + "' and U_ID=" + userinfo.userid + " and moduleName='" + moduleName + "'");

            // This base condition is the same one used for notauditedcount; the info-type and
            // title-keyword filters then narrow it further.
            string Condition = " where  IBI_EndTime>'" + System.DateTime.Now + "' and AuditingState=0 and  U_ID=" + userinfo.userid + " and moduleName='" + moduleName + "'";
            if (infotype != "" && infotype != "all")
            {
                Condition = Condition + " and  IBI_Sign=" + MyConvert.GetInt32(infotype);
            }
            if (key != "")
            {
                Condition = Condition + "  and IBI_Title like '%" + key.Replace("'", "''") + "%'";
            }
            // Stores the total number of matching rows, which SetPagination receives together with
            // page index and page size to build the pager. The pager links carry ename, infotype
            // and the escaped key.
            pageinfo.PageCount = Function.GetRows(" XYV_InviteBusinessmanInfo ", "IBI_ID", Condition);
            this.SetPagination(pageinfo.PageIndex, "" + config.WebURL + "user/businessnotaudtiinglist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "&infotype=" + infotype + "&key=" + Utils.JSEscape(key), pageinfo.PageCount, pageinfo.PageSize);
            infolist = Function.GetPages(pageinfo.PageSize, pageinfo.PageIndex, Condition, " order by IBI_PublishDate desc ", " XYV_InviteBusinessmanInfo ", "IBI_Title,IBI_Sign,IBI_ID,IBI_PublishDate,IBI_Pause,IBI_ClickNum,IBI_MessageNum,IT_ID,IBI_ClickNum,IBI_EndTime,IT_Name", " IBI_ID ");
        }

        public int SetPause(string IBI_ID_Scope)
        {
            DRALEVIA.Business.InviteBusinessmanInfo biz = new  DRALEVIA.Business.InviteBusinessmanInfo();
            // Passes false to UpdateEntityState for the given id scope; SetIsPause below passes
            // true. The method returns whatever count UpdateEntityState reports.
            int Count = biz.UpdateEntityState(false, IBI_ID_Scope);
            return Count;
        }

        int SetIsPause(string IBI_ID_Scope)
        {
            DRALEVIA.Business.InviteBusinessmanInfo biz = new  DRALEVIA.Business.InviteBusinessmanInfo();
            int Count = biz.UpdateEntityState(true, IBI_ID_Scope);
            return Count;
        }

        public int DeleteEntities(string IBI_ID_Scope)
        {
            return new DRALEVIA.Business.InviteBusinessmanInfo().Delete(IBI_ID_Scope);
        }

        protected string GetInfoImgHref(string strInfoId)
        {
            // Converts the string id and looks up the image link in the i_invitebusinessmaninfo
            // table.
            long intInfoId = MyConvert.GetInt64(strInfoId);
            return GetInfoImgHref("i_invitebusinessmaninfo", intInfoId);

        }

    }
}
