/*
 * Lists a member's published entries for one module from the XYV_InviteBusinessmanInfo view and
 * applies batch actions to the entries ticked in sd_id. The module comes from the ename query
 * value and defaults to investment. A POST is dispatched on the business button value to enable,
 * pause or delete entries through InviteBusinessmanInfo, after OwnIds filters the ids. The refresh
 * button instead calls XYInfo.RefreshInfo, limited by the user grade's refresh quota. BindData
 * then reads paging and search input through InitParam, counts entries by audit state and expiry,
 * and loads one page into infolist.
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
using DRALEVIA.Template;
using DRALEVIA.Core;
using DRALEVIA.Model;
using DRALEVIA.Business;
using DRALEVIA.Configuration;

namespace DRALEVIA.Page.user
{
    public class businesslist : UserBasePage
    {
        public string PauseCount = "";
        public DataTable infolist;
        public int auditedcount;
        public int notauditedcount;
        public int auditingcount;
        public int datedcount;
        public int summessage;
        protected ModuleInfo module;
        protected string infotype = "all";
        protected string key = "";
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            pageinfo.OnLoadEvents = "businessinfo();";

            string ename = "";

            ename = XYRequest.GetQueryString("ename");

            if (ename == "")
            {
                ename = "investment";
            }

            pageinfo.ModuleFlag = ename;

            module = moduleConfig.GetItem(ename);

            pageinfo.PageTitle = (moduleConfig.GetItem(ename).CName + "列表");


            if (pageinfo.IsPost)
            {
                string msg = "";

                string sd_id = XYRequest.GetFormString("sd_id");

                if (XYRequest.GetFormString("business") == "启用")
                {
                    // The 启用 button calls SetIsPause, which passes true to UpdateEntityState; 暂停
                    // below uses SetPause, which passes false.
                    int i = SetIsPause(OwnIds(sd_id, "XYV_InviteBusinessmanInfo", "IBI_ID"));

                    if (i >= 0)
                    {
                        msg = "您选择中的信息已被启用！";
                    }
                    else
                    {
                        msg = "您选择的信息启用失败！";
                    }

                    // Each batch action treats a non-negative return as success and links back to
                    // the list for the same module.
                    GotoMsgBoxPage("<a href=\"" + config.WebURL + "user/businesslist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "\">" + msg + "</a>", config.WebURL + "user/businesslist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag);
                }

                else if (XYRequest.GetFormString("business") == "暂停")
                {
                    int i = 0;

                    i = SetPause(OwnIds(sd_id, "XYV_InviteBusinessmanInfo", "IBI_ID"));

                    if (i >= 0)
                    {
                        msg = "您选择中的信息已被暂停！";
                    }
                    else
                    {
                        msg = "您选择中的信息暂停失败！";
                    }

                    GotoMsgBoxPage("<a href=\"" + config.WebURL + "user/businesslist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "\">" + msg + "</a>", config.WebURL + "user/businesslist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag);
                }

                else if (XYRequest.GetFormString("business") == "删除")
                {
                    int i = 0;

                    i = DeleteEntities(OwnIds(sd_id, "XYV_InviteBusinessmanInfo", "IBI_ID"));

                    if (i >= 0)
                        msg = "删除成功！";
                    else
                        msg = "删除失败！";

                    GotoMsgBoxPage("<a href=\"" + config.WebURL + "user/businesslist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "\">" + msg + "</a>", config.WebURL + "user/businesslist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag);
                }

                else if (XYRequest.GetFormString("submit_search") != "查询" && XYRequest.GetFormString("refurbish") == "刷新")
                {
                    // This refresh branch runs only when the search button was not the one
                    // pressed.
                    UserReg userReg = new UserReg();

                    UserRegInfo userreginfo = new UserRegInfo();

                    userreginfo = userReg.GetItem(userinfo.userid);

                    // The member's grade sets how many entries one refresh request may cover; zero
                    // blocks refreshing altogether.
                    int refurbishnum = userreginfo.GradePopedomInfo.UGP_RefubishNum;

                    if (refurbishnum.ToString() == "0")
                    {
                        GotoPage("<a href=\"" + config.WebURL + "user/businesslist." + config.Suffix + "\">" + "当前用户不能刷新信息" + "</a>");
                    }
                    else
                    {
                        int juge = 0; string[] delect;

                        if (sd_id != "")
                        {
                            // Split keeps empty entries, so a trailing comma counts toward the
                            // quota. With a quota of 5 and sd_id "4,9,12", juge is 3 and all three
                            // are refreshed; "1,2,3,4,5,6" is refused.
                            delect = sd_id.Split(',');

                            juge = delect.Length;

                            if (juge > refurbishnum)
                            {
                                GotoPage("<a href=\"" + config.WebURL + "user/businesslist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "\">" + "该用户一次只能刷新" + userreginfo.GradePopedomInfo.UGP_RefubishNum.ToString() + "条记录！</a>");
                            }
                            else
                            {
                                string str = "<table border=0 width=80%>";

                                str += "<tr bgcolor=#eeeeee><th width=40%>信息名称</th><th width=60%>刷新结果</th></tr>";

                                DRALEVIA.Business.InviteBusinessmanInfo info = new DRALEVIA.Business.InviteBusinessmanInfo();

                                for (int i = 0; i < juge; i++)
                                {
                                    long ib_id = MyConvert.GetInt64(delect[i].ToString());

                                    // Each id is refreshed as InfoType.TwoHand under the current
                                    // module and user. Its title and result text become one row of
                                    // the report table.
                                    string reinfo = XYInfo.RefreshInfo(DRALEVIA.Model.InfoType.TwoHand, pageinfo.ModuleFlag, userinfo.userid, ib_id);

                                    str += "<tr><td>" + info.GetItem(ib_id).Title + "</td><td>" + reinfo + "</td></tr>";
                                }

                                msg += str + "</table><br/>";

                                // The report table is shown in a message box for 10 seconds before
                                // returning to the list.
                                GotoMsgBoxPage(msg, 10, config.WebURL + "user/businesslist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag);
                            }
                        }
                    }
                }
            }

            // After the POST branches, the listing is built the same way as on GET.
            BindData();
        }

        protected string GetMessageListURL(string _infoType, string infoID)
        {
            // The default link goes to the received-message list for this info id. Entries whose
            // type maps to Recruit in the investment module link to the join list instead.
            string r = config.WebURL + "user/receivemessagelist." + config.Suffix + "?type='investment'&infoID=" + infoID;

            if (moduleConfig.GetItem("investment").GetInfoTypeEnum(MyConvert.GetInt32(_infoType)) == DRALEVIA.Configuration.InfoType.Recruit)
            {
                r = config.WebURL + "user/joinlist." + config.Suffix + "?infoID=" + infoID;
            }
            return r;
        }

        private void InitParam()
        {
            infotype = "all";
            if (XYRequest.IsPost())
            {
                // A posted search starts again at page 1 with the form's infotype and key.
                infotype = XYRequest.GetFormString("infotype");

                key = XYRequest.GetFormString("key").Trim();

                pageinfo.PageIndex = 1;
            }
            else
            {
                pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);

                // Query values may be empty, and BindData treats an empty infotype the same as
                // all. The key is unescaped to undo the JSEscape applied in the pager links.
                infotype = XYRequest.GetQueryString("infotype");

                key = Utils.JSunescape(XYRequest.GetQueryString("key")).Trim();
            }

            pageinfo.PageSize = 20;

        }

        public void BindData()
        {
            InitParam();

            // Single quotes are doubled so the module name can sit inside a quoted SQL literal; a
            // null flag becomes an empty name.
            string moduleName = (pageinfo.ModuleFlag ?? "").Replace("'", "''");

            // The four counts split this member's entries for the module into three groups of
            // unexpired entries, with AuditingState 1, null and 0, plus expired entries of any
            // state. DateTime.Now is written into the SQL as text.
            auditedcount = DRALEVIA.Core.Function.GetRows("  XYV_InviteBusinessmanInfo ", "IBI_ID", " where IBI_EndTime>'" + DateTime.Now + "' and AuditingState=1 and U_ID=" + userinfo.userid + " and ModuleName = '" + moduleName + "'");

            auditingcount = DRALEVIA.Core.Function.GetRows("  XYV_InviteBusinessmanInfo ", "IBI_ID", " where IBI_EndTime>'" + DateTime.Now + "' and  AuditingState is null and U_ID=" + userinfo.userid + " and ModuleName = '" + moduleName + "'");

            notauditedcount = DRALEVIA.Core.Function.GetRows("  XYV_InviteBusinessmanInfo ", "IBI_ID", " where IBI_EndTime>'" + DateTime.Now + "' and  AuditingState=0 and U_ID=" + userinfo.userid + " and ModuleName = '" + moduleName + "'");

            datedcount = DRALEVIA.Core.Function.GetRows("XYV_InviteBusinessmanInfo", "IBI_ID", " where IBI_EndTime<'" + DateTime.Now + "' and U_ID=" + userinfo.userid + " and ModuleName = '" + moduleName + "'");

            // The listing shows only unexpired entries with AuditingState 1. It is narrowed by
            // IBI_Sign when infotype is a specific value.
            string _sqlwhere = " where  IBI_EndTime>'" + DateTime.Now + "' and AuditingState=1 and  U_ID=" + userinfo.userid + " and ModuleName = '" + moduleName + "'";

            if (infotype != "" && infotype != "all")
            {
                _sqlwhere += " and  IBI_Sign=" + MyConvert.GetInt32(infotype);
            }

            if (key != "")
            {
                // The key has single quotes doubled before it goes into the LIKE pattern. The
                // finished _sqlwhere then feeds the row count, which SetPagination takes as its
                // total. It also feeds the page query, which returns twenty rows, newest
                // IBI_PublishDate first, paged on IBI_ID.
                _sqlwhere += "  and IBI_Title like '%" + key.Replace("'", "''") + "%'";
            }

            // 获取记录总数
            pageinfo.PageCount = Function.GetRows("  XYV_InviteBusinessmanInfo", "IBI_ID", _sqlwhere);

            // 产生导航条
            SetPagination(pageinfo.PageIndex, config.WebURL + "user/businesslist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "&infotype=" + infotype + "&key=" + Utils.JSEscape(key), pageinfo.PageCount, pageinfo.PageSize);

            // 分页获取数据
            infolist = Function.GetPages(pageinfo.PageSize, pageinfo.PageIndex, _sqlwhere, " order by IBI_PublishDate desc ",
                "  XYV_InviteBusinessmanInfo", "IBI_Title,IBI_Sign,IBI_ID,IBI_PublishDate,IBI_Pause,IBI_ClickNum,IBI_MessageNum,IT_ID,IBI_ClickNum,IBI_EndTime,IT_Name", " IBI_ID ");

        }

        /// <summary>
        /// Passes false to UpdateEntityState for the given comma-separated id scope and returns its
        /// result, which OnLoad treats as failure when negative.
        /// </summary>
        public int SetPause(string IBI_ID_Scope)
        {
            DRALEVIA.Business.InviteBusinessmanInfo InBI = new DRALEVIA.Business.InviteBusinessmanInfo();

            return InBI.UpdateEntityState(false, IBI_ID_Scope);
        }

        /// <summary>
        /// Works the same way as SetPause but passes true; the 启用 button uses it.
        /// </summary>
        private int SetIsPause(string IBI_ID_Scope)
        {
            DRALEVIA.Business.InviteBusinessmanInfo InBI = new DRALEVIA.Business.InviteBusinessmanInfo();

            return InBI.UpdateEntityState(true, IBI_ID_Scope);
        }

        /// <summary>
        /// Deletes the entries in the given id scope and returns the result of
        /// InviteBusinessmanInfo.Delete unchanged.
        /// </summary>
        public int DeleteEntities(string IBI_ID_Scope)
        {
            DRALEVIA.Business.InviteBusinessmanInfo InBI = new DRALEVIA.Business.InviteBusinessmanInfo();

            return InBI.Delete(IBI_ID_Scope);
        }

        /// <summary>
        /// Converts the id text with MyConvert.GetInt64 and looks up the image link under the
        /// i_invitebusinessmaninfo key.
        /// </summary>
        protected string GetInfoImgHref(string strInfoId)
        {
            long InfoId = MyConvert.GetInt64(strInfoId);
            return GetInfoImgHref("i_invitebusinessmaninfo", InfoId);
        }
    }
}
