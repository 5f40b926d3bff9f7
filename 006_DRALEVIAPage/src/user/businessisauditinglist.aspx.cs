/*
 * Shows the signed-in user's invite-business entries for one module that have not yet expired and
 * have no audit result, together with counters for each audit state. OnLoad resolves the module
 * from the ename query value and, on a post with the delete button, filters the submitted ids
 * through OwnIds and reports the outcome through a message box. It then calls BindData. BindData
 * first runs InitParam, so the type filter, keyword and page index come from the form on a post
 * and from the query string otherwise. Those values flow into the list filter, the pager URL and
 * the page query.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DRALEVIA.Configuration;
using DRALEVIA.Model;
using DRALEVIA.Business;
using DRALEVIA.Core;

namespace DRALEVIA.Page.user
{
    public class businessisauditinglist : UserBasePage
    {
        #region

        /// <summary>
        /// These counters are filled by BindData for this user and module: audited means unexpired
        /// with AuditingState 1, not audited means unexpired with 0, auditing means unexpired with
        /// no state, and dated means IBI_EndTime already past, whatever the state.
        /// </summary>
        public int auditedcount;    //已审核
        public int notauditedcount; //未审核
        public int auditingcount;   //审核中
        public int datedcount;      //已过期
        public int summessage;      //分割符信息条数
        public DataTable infolist;
        public string PauseCount = "";
        public ModuleInfo module;

        /// <summary>
        /// An infotype of "all" or empty adds no IBI_Sign condition, and an empty key adds no title
        /// condition; InitParam overwrites both on every BindData.
        /// </summary>
        protected string infotype = "all";
        protected string key = "";
        protected string infoimg = "";

        #endregion

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            #region 页面第一次加载需赋初值，因为用到的文本框在JS中是动态生成的
            // OnLoadEvents names the client script function the page runs once it has loaded.
            pageinfo.OnLoadEvents = "businessinfo();";
            #endregion

            #region 分析信息类型
            string ename = "";
            ename = DRALEVIA.Core.XYRequest.GetQueryString("ename");
            if (ename == "")
            {
                // With no ename in the query string the page falls back to the investment module;
                // the module's CName then forms the page title.
                ename = "investment";
            }
            pageinfo.ModuleFlag = ename;

            //获取当前模块的信息
            module = moduleConfig.GetItem(ename);
            this.pageinfo.PageTitle = moduleConfig.GetItem(ename).CName + "列表";
            #endregion

            if (pageinfo.IsPost)
            {
                // The submitted sd_id value is passed through OwnIds along with the view and its
                // key column before any delete uses it.
                string sd_id = OwnIds(XYRequest.GetFormString("sd_id"), "XYV_InviteBusinessmanInfo", "IBI_ID"); // IBI_ID

                string strMessage = "";
                if (XYRequest.GetFormString("business") == "删除")
                {
                    // An empty id list yields -1, so the failure message is shown without calling
                    // DeleteEntities; any result of 0 or more counts as success.
                    int result = sd_id == "" ? -1 : this.DeleteEntities(sd_id);
                    if (result >= 0)
                    {
                        strMessage = "删除成功！";
                    }
                    else
                    {
                        strMessage = "删除失败！";
                    }
                    // Both the message link and the target URL lead back to this list with the
                    // same ename.
                    GotoMsgBoxPage("<a href=\"" + config.WebURL + "user/businessisauditinglist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "\">" + strMessage + "</a>", config.WebURL + "user/businessisauditinglist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag);
                }
            }

            #region 绑定数据
            // Binding follows the post handling, so the list and counters are built on plain loads
            // as well.
            this.BindData();
            #endregion
        }

        /// <summary>
        /// 给查询类变量赋值
        /// </summary>
        private void InitParam()
        {
            this.infotype = "all";
            if (XYRequest.IsPost())
            {
                // A post is a new search, so the filters come from the form and paging restarts at
                // page 1.
                this.infotype = XYRequest.GetFormString("infotype");
                this.key = XYRequest.GetFormString("key").Trim();
                this.pageinfo.PageIndex = 1;
            }
            else
            {
                this.pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
                this.infotype = XYRequest.GetQueryString("infotype");
                // The key arrives JS-escaped because BindData escapes it into the pager URL, so it
                // is unescaped here before being trimmed.
                this.key = DRALEVIA.Core.Utils.JSunescape(XYRequest.GetQueryString("key")).Trim();
            }
            this.pageinfo.PageSize = 20;
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        public void BindData()
        {
            InitParam();
            // Single quotes are doubled so the module name can sit inside a SQL string literal; a
            // null flag becomes an empty name.
            string moduleName = (pageinfo.ModuleFlag ?? "").Replace("'", "''");
            // The expiry test compares IBI_EndTime with the current time as text. An entry whose
            // end time equals that moment is counted by neither the unexpired counters nor
            // datedcount.
            this.auditedcount = Function.GetRows(" XYV_InviteBusinessmanInfo ", "IBI_ID", " where IBI_EndTime>'" + System.DateTime.Now + "' and  AuditingState=1 and U_ID=" + this.userinfo.userid + " and moduleName='" + moduleName + "'");
            this.auditingcount = Function.GetRows(" XYV_InviteBusinessmanInfo ", "IBI_ID", " where IBI_EndTime>'" + System.DateTime.Now + "' and AuditingState is null and U_ID=" + this.userinfo.userid + " and moduleName='" + moduleName + "'");
            this.notauditedcount = Function.GetRows(" XYV_InviteBusinessmanInfo ", "IBI_ID", " where IBI_EndTime>'" + System.DateTime.Now + "' and AuditingState=0 and U_ID=" + this.userinfo.userid + " and moduleName='" + moduleName + "'");
            this.datedcount = Function.GetRows("XYV_InviteBusinessmanInfo", "IBI_ID", " where IBI_EndTime<'" + System.DateTime.Now + "' and U_ID=" + this.userinfo.userid + " and moduleName='" + moduleName + "'");

            // The list filter matches the auditingcount condition: unexpired, AuditingState null,
            // this user and this module.
            string swhere = " where  IBI_EndTime>'" + System.DateTime.Now + "' and AuditingState is null and  U_ID=" + this.userinfo.userid + " and moduleName='" + moduleName + "'";

            if (this.infotype != "" && this.infotype != "all")
            {
                // infotype is converted with MyConvert.GetInt32 before it is appended, so only a
                // number reaches the IBI_Sign condition.
                swhere += " and  IBI_Sign=" + MyConvert.GetInt32(this.infotype);
            }
            if (this.key != "")
            {
                // The keyword has its quotes doubled inside a contains match; for example, the key
                // a'b becomes IBI_Title like '%a''b%'.
                swhere += "  and IBI_Title like '%" + this.key.Replace("'", "''") + "%'";
            }

            // The filtered total is stored in PageCount and passed to SetPagination as the record
            // count.
            this.pageinfo.PageCount = Function.GetRows(" XYV_InviteBusinessmanInfo ", "IBI_ID", swhere);

            // The pager URL carries ename, infotype and the escaped key, so following pages
            // rebuild the same filter through the query-string branch of InitParam.
            this.SetPagination(this.pageinfo.PageIndex, "" + config.WebURL + "user/businessisauditinglist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "&infotype=" + this.infotype + "&key=" + Core.Utils.JSEscape(this.key) + "", this.pageinfo.PageCount, this.pageinfo.PageSize);
            // One page of 20 rows, newest IBI_PublishDate first, is fetched with IBI_ID as the key
            // column.
            this.infolist = Function.GetPages(this.pageinfo.PageSize, this.pageinfo.PageIndex, swhere, " order by IBI_PublishDate desc ", " XYV_InviteBusinessmanInfo ", "IBI_Title,IBI_Sign,IBI_ID,IBI_PublishDate,IBI_Pause,IBI_ClickNum,IBI_MessageNum,IT_ID,IBI_ClickNum,IBI_EndTime,IT_Name", " IBI_ID ");
        }


        /// <summary>
        /// 暂停服务
        /// </summary>
        /// <param name="IBI_ID_Scope"></param>
        /// <returns></returns>
        public int SetPause(string IBI_ID_Scope)
        {
            // SetPause and SetIsPause differ only in the flag they pass to UpdateEntityState:
            // false here, true in SetIsPause, each applied to the given id list.
            return new DRALEVIA.Business.InviteBusinessmanInfo().UpdateEntityState(false, IBI_ID_Scope);
        }

        /// <summary>
        /// 需要暂停服务的ID列表
        /// </summary>
        /// <param name="IBI_ID_Scope"></param>
        /// <returns></returns>
        private int SetIsPause(string IBI_ID_Scope)
        {
            return new DRALEVIA.Business.InviteBusinessmanInfo().UpdateEntityState(true, IBI_ID_Scope);
        }


        /// <summary>
        /// 批量删除信息
        /// </summary>
        /// <param name="IBI_ID_Scope"></param>
        public int DeleteEntities(string IBI_ID_Scope)
        {
            return new DRALEVIA.Business.InviteBusinessmanInfo().Delete(IBI_ID_Scope);
        }

        /// <summary>
        /// 获取信息图片链接
        /// <param name="strInfoId">信息ID</param>
        /// </summary>
        protected string GetInfoImgHref(string strInfoId)
        {
            // The id string is converted with MyConvert.GetInt64, and the base helper is asked for
            // the image link of that record in i_invitebusinessmaninfo.
            long tmpId = DRALEVIA.Core.MyConvert.GetInt64(strInfoId);
            return base.GetInfoImgHref("i_invitebusinessmaninfo", tmpId);
        }
    }
}
