/*
 * Lists the signed-in user's approved, unexpired supply posts for one module and runs bulk actions
 * posted from that list: delete, pause, resume, refresh and recommend to the shop front page.
 * OnLoad chooses the module from ename, dispatches on the submitted button caption, and then calls
 * BindData. BindData reads paging and filter values through InitParam, fills the status counters
 * and loads one page into infolist. Ids for delete, pause, resume and recommend pass through
 * OwnedIdList, which keeps only numeric ids the user owns, while refresh uses the raw list under a
 * per-user count limit.
 */
using System;
using System.Data;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DRALEVIA.Core;
using System.Text;
using DRALEVIA.Label;
using DRALEVIA.Page;
using DRALEVIA.Template;
using DRALEVIA.Business;
using DRALEVIA.Model;
using DRALEVIA.Configuration;
using DRALEVIA.Plugin.Payment;
namespace DRALEVIA.Page.user
{
    public class supplylist : UserBasePage
    {
        /// <summary>
        /// 暂停数
        /// </summary>
        public string PauseCount = "";
        /// <summary>
        /// 总数
        /// </summary>
        public string SumCount = "";
        public string number = "";
        public string audt = "";
        public DataTable infolist;
        /// <summary>
        /// Status counters for the user's posts in this module. The first three count unexpired
        /// posts by AuditingState 1, null and 0, and datedcount counts posts whose end date has
        /// passed. A post ending exactly at the current instant falls in none of them.
        /// </summary>
        public int auditedcount = 0;
        public int auditingcount = 0;
        public int notauditedcount = 0;
        public int datedcount = 0;
        /// <summary>
        /// Type filter. Empty or "all" means no SD_Flag condition.
        /// </summary>
        protected string infotype = "all";
        protected string key = "";
        protected ModuleInfo module;
        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="e"></param>
        protected override void  OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.OnLoadEvents = "businessinfo();";
            string enamename = "";
            enamename = XYRequest.GetQueryString("ename");

            // Defaults to the offer module when ename is absent, and the module's CName forms the
            // page title.
            if (enamename == "")
            {
                enamename = "offer";
            }

            pageinfo.ModuleFlag = enamename;
            module = moduleConfig.GetItem(enamename);
            pageinfo.PageTitle = moduleConfig.GetItem(enamename).CName + "列表";

            if (XYRequest.IsPost())
            {
                string msg = "";
                // The Supply field carries the clicked button's caption, which selects the action.
                // 查询 does nothing here because InitParam reads the search fields later.
                if (XYRequest.GetFormString("Supply") == "删除")
                {
                    string SD_ID = "";
                    // Only numeric ids owned by the user survive. An empty result skips the
                    // action, and no message page is shown before the list is rebuilt.
                    SD_ID = OwnedIdList(XYRequest.GetFormString("SD_ID"));
                    if (SD_ID != "")
                    {
                        int intResult = 0;
                        intResult = 0;
                        Supply tempsuppply = new Supply();
                        // A result of zero or more is reported as success.
                        intResult = tempsuppply.Deletes(SD_ID);
                        if (intResult >= 0)
                        {
                            msg = "删除成功！";
                        }
                        else
                        {
                            msg = "删除失败！";
                        }
                        GotoMsgBoxPage("<a href=\"" + config.WebURL + "user/supplylist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "\">" + msg + "</a>", config.WebURL + "user/supplylist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag);
                    }
                }
                else if (XYRequest.GetFormString("Supply") == "暂停")
                {
                    string SD_ID = "";
                    SD_ID = OwnedIdList(XYRequest.GetFormString("SD_ID"));
                    if (SD_ID != "")
                    {
                        int intResult = 0;
                        intResult = 0;
                        // Pause sets SD_IsSupply to 0 on the owned ids in i_Supply. The 启用 branch
                        // below sets it back to 1 the same way.
                        intResult = Function.UpdateSD_Pause("i_Supply", " where SD_ID in (" + SD_ID + ") ", " SD_IsSupply=0");
                        if (intResult >= 0)
                        {
                            msg = "您选择中的信息已被暂停！";
                        }
                        else
                        {
                            msg = "您选择中的信息暂停失败！";
                        }
                        GotoMsgBoxPage("<a href=\"" + config.WebURL + "user/supplylist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "\">" + msg + "</a>", config.WebURL + "user/supplylist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag);
                    }
                }
                else if (XYRequest.GetFormString("Supply") == "启用")
                {
                    string SD_ID = "";
                    SD_ID = OwnedIdList(XYRequest.GetFormString("SD_ID"));
                    if (SD_ID != "")
                    {
                        int intResult = 0;
                        intResult = 0;
                        intResult = Function.UpdateSD_Pause("i_Supply", " where SD_ID in (" + SD_ID + ") ", " SD_IsSupply=1");
                        if (intResult >= 0)
                        {
                            msg = "您选择中的信息已被启用！";
                        }
                        else
                        {
                            msg = "您选择的信息启用失败！";
                        }
                        GotoMsgBoxPage("<a href=\"" + config.WebURL + "user/supplylist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "\">" + msg + "</a>", config.WebURL + "user/supplylist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag);
                    }
                }
                else if (XYRequest.GetFormString("submit_search") == "查询")
                {
                }
                else if (XYRequest.GetFormString("refurbish") == "刷新")
                {
                    // Refresh is limited by the user's grade. UGP_RefubishNum is the most posts
                    // that may be refreshed in one request, and 0 means refresh is not allowed.
                    int refurbishnum = 1;
                    UserRegInfo rugp = new UserRegInfo();
                    UserReg u_reg = new UserReg();
                    rugp = u_reg.GetItem(userinfo.userid);
                    refurbishnum = rugp.GradePopedomInfo.UGP_RefubishNum;
                    if (refurbishnum == 0)
                    {
                        GotoPage("<a href=\"" + config.WebURL + "user/supplylist." + config.Suffix + "\">当前用户不能刷新信息</a>");
                    }
                    else
                    {
                        string supply = "";
                        supply = XYRequest.GetFormString("SD_ID");
                        int supplyCount = 0;
                        if (supply != "")
                        {
                            // The limit is checked against the raw count of comma-separated parts.
                            // With a limit of 3, selecting "4,9,11,15" gives 4 parts and is
                            // refused before any post is refreshed.
                            string[] arr = supply.Split(',');
                            supplyCount = arr.Length;
                            if (supplyCount > refurbishnum)
                            {
                                GotoPage("<a href=\"" + config.WebURL + "user/supplylist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "\">该用户一次只能刷新" + refurbishnum.ToString() + "条记录！</a>");

                            }
                            else
                            {
                                Supply supplytmep = new Supply();
                                // Results are collected into an HTML table that the message page
                                // shows.
                                msg += "<table border=0 width=80%>";
                                msg += "<tr bgcolor=#eeeeee><th width=40%>信息名称</th><th width=60%>刷新结果</th></tr>";
                                for (int i = 0; i < supplyCount; i++)
                                {
                                    // Each id is converted with MyConvert.GetInt64 and passed to
                                    // XYInfo.RefreshInfo with the module and the current user id.
                                    // The returned text becomes the result column next to the
                                    // post's title.
                                    Int64 info_id = MyConvert.GetInt64(arr[i].ToString());

                                    string intResult = XYInfo.RefreshInfo(InfoType.Supply, this.pageinfo.ModuleFlag, this.userinfo.userid, info_id);
                                    msg += "<tr><td>" + ((BaseInfo)supplytmep.GetItem(info_id)).Title + "</td><td>" + intResult + "</td></tr>";
                                }
                                msg += "</table><br/>";
                                GotoMsgBoxPage(msg, 10, config.WebURL + "user/supplylist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag);
                            }
                        }
                    }
                }
                else if (XYRequest.GetFormString("Supply") == "推荐到网店首页")
                {
                    string SD_ID = "";
                    SD_ID = OwnedIdList(XYRequest.GetFormString("SD_ID"));
                    if (SD_ID != "")
                    {
                        int intResult = 0;
                        intResult = 0;
                        // Recommend sets the isshop column to 1 on the owned ids.
                        intResult = Function.UpdateColumuByWhere("isshop","1", " where SD_ID in (" + SD_ID + ") ", "i_Supply");
                        if (intResult >= 0)
                        {
                            msg = "您选择中的信息已被推荐到网店！";
                        }
                        else
                        {
                            msg = "您选择的信息推荐失败！";
                        }
                        GotoMsgBoxPage("<a href=\"" + config.WebURL + "user/supplylist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "\">" + msg + "</a>", config.WebURL + "user/supplylist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag);
                    }
                
                }



            }
            // Runs after any action, so the list is rebuilt on every request.
            BindData(userinfo.userid);
        }
        /// <summary>
        /// 只保留数字编号的编号列表
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        private static string SafeIdList(string ids)
        {
            // Keeps only the parts that parse as long after trimming and rejoins them with commas.
            // For " 12, x,7" the result is "12,7", and null or empty input gives an empty string.
            if (string.IsNullOrEmpty(ids))
            {
                return "";
            }
            StringBuilder sb = new StringBuilder();
            foreach (string part in ids.Split(','))
            {
                long id;
                if (long.TryParse(part.Trim(), out id))
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(',');
                    }
                    sb.Append(id);
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// 只保留当前用户自己的信息编号
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        private string OwnedIdList(string ids)
        {
            StringBuilder sb = new StringBuilder();
            // Each numeric id is checked against XYV_Supply for the current user's U_ID, one query
            // per id. Empty input yields a single empty part from Split, which the id != "" test
            // skips, so the result is empty.
            foreach (string id in SafeIdList(ids).Split(','))
            {
                if (id != "" && Function.GetRows("XYV_Supply", "SD_ID", " where SD_ID=" + id + " and U_ID=" + userinfo.userid.ToString()) > 0)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(',');
                    }
                    sb.Append(id);
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// 初始化提交的参数
        /// </summary>
        private void InitParam()
        {
            // On a post-back the filters come from the form and paging goes back to page 1. On a
            // GET they come from the pager link's query, with key decoded by JSunescape to match
            // the JSEscape in BindData.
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
            pageinfo.PageSize = 20;
        }
        /// <summary>
        /// 绑定数据
        /// </summary>
        /// <param name="userId"></param>
        public void BindData(Int64 userId)
        {
            InitParam();
            //审核完成的供求
            this.auditedcount = Function.GetRows(" XYV_Supply ", "SD_ID", " where SD_EndDate>'" + DateTime.Now + "' and  AuditingState=1 and U_ID=" + userId.ToString() + " and moduleName='" + this.pageinfo.ModuleFlag + "'");
            //审核中的供求
            this.auditingcount = Function.GetRows(" XYV_Supply ", "SD_ID", " where SD_EndDate>'" + DateTime.Now + "' and  AuditingState is null and U_ID=" + userId.ToString() + " and moduleName='" + this.pageinfo.ModuleFlag + "'");
            //审核失败供求
            this.notauditedcount = Function.GetRows(" XYV_Supply ", "SD_ID", " where  SD_EndDate>'" + DateTime.Now + "' and AuditingState=0 and U_ID=" + userId.ToString() + " and moduleName='" + this.pageinfo.ModuleFlag + "'");

            this.datedcount = Function.GetRows("XYV_Supply", "SD_ID", " where SD_EndDate<'" + DateTime.Now + "' and U_ID=" + userId.ToString() + " and moduleName='" + this.pageinfo.ModuleFlag + "'");

            // The listed rows are unexpired and approved, the same set auditedcount counts,
            // narrowed further by type and title.
            string strWhere = " where  SD_EndDate>'" + DateTime.Now + "' and AuditingState=1 and U_ID=" + userId.ToString() + " and moduleName='" + this.pageinfo.ModuleFlag + "'";

            if (infotype != "" && infotype != "all")
            {
                int flag;
                // A numeric infotype such as "2" appends SD_Flag=2. Non-numeric values add
                // nothing.
                if (int.TryParse(infotype, out flag))
                {
                    strWhere += " and  SD_Flag=" + flag;
                }
            }
            if (key != "")
            {
                // Quotes in the key are doubled inside the LIKE pattern, so ab'c is written as
                // ab''c in the SQL text.
                strWhere += "  and SD_Title like '%" + key.Replace("'", "''") + "%'";
            }
            // The filtered count is stored in PageCount and passed to SetPagination as the total,
            // with 20 rows per page. The links carry ename, infotype and the escaped key.
            this.pageinfo.PageCount = Function.GetRows(" XYV_Supply ", "SD_ID", strWhere);
            this.SetPagination(this.pageinfo.PageIndex, "" + config.WebURL + "user/supplylist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "&infotype=" + infotype + "&key=" + Utils.JSEscape(key), this.pageinfo.PageCount, this.pageinfo.PageSize);
            // Fetches one page ordered by newest publish date, with SD_ID as the paging key.
            infolist = Function.GetPages(this.pageinfo.PageSize, this.pageinfo.PageIndex, strWhere, " order by SD_PublishDate desc ", " XYV_Supply ", "SD_ID,SD_title,sd_publishdate,SD_Flag,SD_IsSupply,SD_ClickNum,isshop,SD_MessageNum,SD_EndDate,SD_Price,PT_Name,P_ID", " SD_ID ");
          
        }
        /// <summary>
        /// 得到信息图片翻页链接
        /// </summary>
        /// <param name="strInfoId"></param>
        /// <returns></returns>
        protected string GetInfoImgHref(string strInfoId)
        {
            // Converts the id text and asks the base overload for the image paging link of the
            // i_supply table.
            Int64 infoid = MyConvert.GetInt64(strInfoId);
            return GetInfoImgHref("i_supply", infoid);
        }
    }
}
