/*
 * Lists the signed-in user's demand entries for one module, chosen by the "ename" query value with
 * "machining" as default. A post is dispatched by form buttons: delete the posted ids, pause or
 * resume audited entries of this user, run a search, or refresh entries within the limit of the
 * user's grade. The delete, pause, resume and refresh branches finish by sending the user to a
 * message page through GotoMsgBoxPage or GotoPage. Every request then reaches BindData, which
 * reads filters through InitParam, counts the user's entries per audit and expiry state, and loads
 * one page of audited, unexpired entries into infolist for the template.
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
using DRALEVIA.Model;
using DRALEVIA.Configuration;
namespace DRALEVIA.Page.user
{
    public class buylist : UserBasePage
    {
        public string PauseCount = "";
        /// <summary>
        /// Text shown on the result message page; the per-id loops overwrite it, so only the last
        /// id's outcome is shown.
        /// </summary>
        private string message = "";
        protected string infotype = "all";
        protected string key = "";
        public DataTable infolist;
        public int auditedcount;
        public int auditingcount;
        public int notauditedcount;
        public int datedcount;
        public int SumCount;
        public int summessage;
        /// <summary>
        /// Holds the comma-split ids for the pause and resume loops.
        /// </summary>
        private string[] ids;
        protected ModuleInfo module;
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Names the script call the page runs on load.
            pageinfo.OnLoadEvents = "businessinfo();";
            string module_flag = "";
            module_flag = XYRequest.GetQueryString("ename");
            if (module_flag == "")
            {
                module_flag = "machining";
            }
            pageinfo.ModuleFlag = module_flag;
            module = moduleConfig.GetItem(module_flag);
            pageinfo.PageTitle = moduleConfig.GetItem(module_flag).CName + "列表";
            if (XYRequest.IsPost())
            {
                string supply = XYRequest.GetFormString("Supply");
                // The branch is chosen by the value of the "Supply" form field, with the search
                // and refresh buttons tested as separate fields in between.
                if (supply == "删除")
                {
                    // Only the non-empty result of OwnIds is deleted; with nothing left the
                    // redirect still happens with an empty message.
                    string SD_ID = OwnIds(XYRequest.GetFormString("SD_ID"), "XYV_Demand", "SD_ID");
                    if (SD_ID != "")
                    {
                        Demand demand = new Demand();
                        int delnum = 0;
                        delnum = demand.Deletes(SD_ID);
                        // Any non-negative count, zero included, is reported as success.
                        if (delnum >= 0)
                        {
                            message = "删除成功！";
                        }
                        else
                        {
                            message = "删除失败！";
                        }
                    }
                    GotoMsgBoxPage("<a href=\"" + config.WebURL + "user/buylist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "\">" + message + "</a>", config.WebURL + "user/buylist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag);
                }
                else if (supply == "暂停")
                {
                    string SD_ID = XYRequest.GetFormString("SD_ID");
                    if (SD_ID != "")
                    {
                        ids = SD_ID.ToString().Split(',');
                        for (int i = 0; i < ids.Length; i++)
                        {
                            // Each id must match an audited row of the current user in XYV_Demand;
                            // otherwise it is skipped with the not-audited message.
                            DataTable dtcheck = Function.GetDataTable(" where A_IsAudited=1 and SD_ID=" + MyConvert.GetInt64(ids[i]) + " and U_ID=" + userinfo.userid.ToString(), "", "XYV_Demand");
                            if (dtcheck.Rows.Count > 0)
                            {
                                int userupdate = 0;
                                // Pausing sets SD_IsSupply to 0 on i_Demand; resuming at the
                                // matching step below sets it to 1.
                                userupdate = Function.UpdateSD_Pause("i_Demand", " where SD_ID=" + MyConvert.GetInt64(ids[i]), " SD_IsSupply=0");
                                if (userupdate >= 0) { message = "您选择中的信息已被暂停！"; }
                                else { message = "您选择中的信息暂停失败！"; }
                            }
                            else
                            {
                                message = "没有通过审核的信息是不能暂停的！";
                            }
                        }
                        // 各条处理完后显示消息（消息框结束本次请求）
                        GotoMsgBoxPage("<a href=\"" + config.WebURL + "user/buylist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "\">" + message + "</a>", config.WebURL + "user/buylist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag);
                    }
                }
                else if (XYRequest.GetFormString("submit_search") == "查询")
                {
                }
                else if (supply == "启用")
                {
                    string SD_ID = XYRequest.GetFormString("SD_ID");
                    if (SD_ID != "")
                    {
                        ids = SD_ID.ToString().Split(',');
                        for (int i = 0; i < ids.Length; i++)
                        {
                            DataTable dtcheck = Function.GetDataTable(" where A_IsAudited=1 and SD_ID=" + MyConvert.GetInt64(ids[i]) + " and U_ID=" + userinfo.userid.ToString(), "", "XYV_Demand");
                            if (dtcheck.Rows.Count > 0)
                            {
                                int userupdate = 0;
                                userupdate = Function.UpdateSD_Pause("i_Demand", " where SD_ID=" + MyConvert.GetInt64(ids[i]), " SD_IsSupply=1 ");
                                if (userupdate >= 0) { message = "您选择中的信息已被启用！"; }
                                else { message = "您选择的信息启用失败！"; }
                            }
                            else
                            {
                                message = "没有通过审核的是信息不能取消暂停的！";
                            }
                        }
                        // 各条处理完后显示消息（消息框结束本次请求）
                        GotoMsgBoxPage("<a href=\"" + config.WebURL + "user/buylist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "\">" + message + "</a>", config.WebURL + "user/buylist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag);
                    }
                }
                else if (XYRequest.GetFormString("refurbish") == "刷新")
                {
                    UserRegInfo userreg = new UserRegInfo();
                    UserReg userregbll = new UserReg();                    
                    userreg = userregbll.GetItem(userinfo.userid);
                    //判断是否可以刷新
                    int maxcount = userreg.GradePopedomInfo.UGP_RefubishNum;
                    // A grade limit of 0 means the user may not refresh at all.
                    if (maxcount.ToString() == "0")
                    {
                        GotoPage("<a href=\"" + config.WebURL + "user/buylist." + config.Suffix + "\">当前用户不能刷新信息</a>");
                    }
                    else
                    {
                        //需要刷新的总记录ID
                        string SDIDs = XYRequest.GetFormString("SD_ID");
                        //需要刷新的总记录条数
                        int refnum = 0;
                        if (SDIDs != "")
                        {
                            string[] i_IDS = SDIDs.Split(',');
                            //刷新的总条数
                            refnum = i_IDS.Length;
                            // The limit caps ids per request, e.g. with a limit of 5, posting 6
                            // ids is refused without refreshing any.
                            if (refnum > userreg.GradePopedomInfo.UGP_RefubishNum)
                            {
                                GotoPage("<a href=\"" + config.WebURL + "user/buylist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "\">该用户一次只能刷新" + userreg.GradePopedomInfo.UGP_RefubishNum + "条记录！</a>");
                            }
                            else
                            {
                                Demand demand = new Demand();
                                // Builds an HTML table with one row per id: the entry title from
                                // Demand.GetItem and the result text from XYInfo.RefreshInfo.
                                message = "<table border=0 width=80%>";
                                message += "<tr bgcolor=#eeeeee><th width=40%>信息名称</th><th width=60%>刷新结果</th></tr>";
                                for (int i = 0; i < refnum; i++)
                                {
                                    long DemandID = MyConvert.GetInt64(i_IDS[i]);
                                    //判断是否符合刷新条件
                                    string i_result = XYInfo.RefreshInfo(DRALEVIA.Model.InfoType.Exchange, module_flag, userinfo.userid, DemandID);
                                    message += "<tr><td>" + ((BaseInfo)demand.GetItem(DemandID)).Title + "</td><td>" + i_result + "</td></tr>";
                                }
                                message = message + "</table><br/>";
                                GotoMsgBoxPage(message, 10, config.WebURL + "user/buylist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "");
                            }
                        }
                    }
                }
            }
            // Runs for GET requests and for post branches that did not redirect, such as search or
            // pause with no ids posted.
            BindData(userinfo.userid);
        }       
        /// <summary>
        /// On a post the filters come from the form and the page resets to 1 so a new search starts
        /// at the first page; on a GET they come from the query string, with key unescaped to
        /// mirror the JSEscape in the pagination URL.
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
            // The page size is fixed at 20 whatever the request holds.
            pageinfo.PageSize = 20;
        }

        public void BindData(Int64 userID)
        {
            InitParam();
            // Single quotes are doubled so the module name can sit inside SQL string literals.
            string moduleName = (pageinfo.ModuleFlag ?? "").Replace("'", "''");
            // The first three counts split unexpired entries by audit state (1 audited, null
            // pending, 0 rejected); the fourth counts expired entries of any state, and an end
            // date exactly equal to now falls in none of them.
            auditedcount = Function.GetRows(" XYV_Demand ", "SD_ID", " where SD_EndDate>'" + DateTime.Now + "' and A_IsAudited=1 and U_ID=" + userID.ToString() + " and moduleName='" + moduleName + "'");
            auditingcount = Function.GetRows(" XYV_Demand ", "SD_ID", " where SD_EndDate>'" + DateTime.Now + "' and A_IsAudited is null and U_ID=" + userID.ToString() + " and moduleName='" + moduleName + "'");
            notauditedcount = Function.GetRows(" XYV_Demand ", "SD_ID", " where SD_EndDate>'" + DateTime.Now + "' and A_IsAudited=0 and U_ID=" + userID.ToString() + " and moduleName='" + moduleName + "'");
            datedcount = Function.GetRows("XYV_Demand", "SD_ID", " where SD_EndDate<'" + DateTime.Now + "' and U_ID=" + userID.ToString() + " and moduleName='" + moduleName + "'");

            // The listing starts from audited, unexpired entries; SD_Flag is filtered only when
            // infotype is neither empty nor "all", and the title is matched with LIKE when key is
            // given.
            string ConditionSql = " where SD_EndDate>'" + DateTime.Now + "'  and A_IsAudited=1 and U_ID=" + userID.ToString() + " and moduleName='" + moduleName + "'";
            if (infotype != "" && infotype != "all")
            {
                ConditionSql = ConditionSql + " and  SD_Flag=" + MyConvert.GetInt32(infotype);
            }
            if (key != "")
            {
                ConditionSql = ConditionSql + "  and SD_Title like '%" + key.Replace("'", "''") + "%'";
            }

            // PageCount actually receives the matching row count, which SetPagination takes as its
            // total.
            pageinfo.PageCount = Function.GetRows(" XYV_Demand ", "SD_ID", ConditionSql);
            SetPagination(pageinfo.PageIndex, config.WebURL + "user/buylist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "&infotype=" + infotype + "&key=" + DRALEVIA.Core.Utils.JSEscape(key), pageinfo.PageCount, pageinfo.PageSize);
            // Fetches one page of the chosen columns, newest publish date first, with SD_ID as the
            // paging key.
            infolist = Function.GetPages(pageinfo.PageSize, pageinfo.PageIndex, ConditionSql, " order by SD_PublishDate desc ", " XYV_Demand ", " SD_ID,SD_Title,At_Path,S_URL,SD_PublishDate,SD_IsSupply,SD_ClickNum,SD_Flag,MT_ID,MT_Name,SD_EndDate,SD_MessageNum ", " SD_ID ");
        }
    }
}
