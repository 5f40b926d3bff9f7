/*
 * Shows a member's expired supply entries for one module and acts on them. OnLoad picks the module
 * from the ename query value, defaulting to offer. On a GET it binds the list; on a post it
 * handles one of three buttons: delete, search or republish. Delete and republish first check
 * through IsOwnedByUser that the selected IDs belong to the current user, then show a message box
 * and rebind. BindData reads paging, type and keyword through InitParam, counts the member's
 * entries by audit state and expiry, and loads one page of expired entries, newest first.
 */
using System;
using System.Data;
using DRALEVIA.Configuration;
using DRALEVIA.Core;
using DRALEVIA.Business;
using DRALEVIA.Model;

namespace DRALEVIA.Page.user
{
    /// <summary>
    /// 页面：发布信息管理列表。
    /// </summary>
    public class supplylistdated : UserBasePage
    {
        public DataTable infolist;
        /// <summary>
        /// Counts active entries (end date still ahead) whose A_IsAudited is 1; auditingcount
        /// counts those where it is null and notauditedcount those where it is 0.
        /// </summary>
        public int auditedcount;
        public int auditingcount;

        public int notauditedcount;

        /// <summary>
        /// Counts entries whose end date has passed, the same set the list shows before type and
        /// keyword filters.
        /// </summary>
        public int datedcount;

        public ModuleInfo module;

        protected override void OnLoad(EventArgs e)
        {

            base.OnLoad(e);

            pageinfo.OnLoadEvents = "businessinfo();";


            string enameStr = "";
            enameStr = XYRequest.GetQueryString("ename");
            if (enameStr == "")
            {
                enameStr = "offer";
            }
            // ModuleFlag must be set before any BindData call, because every query there filters
            // on moduleName and the pagination URL carries it as ename.
            pageinfo.ModuleFlag = enameStr;
            module = moduleConfig.GetItem(enameStr);

            pageinfo.PageTitle = moduleConfig.GetItem(enameStr).CName + "列表";

            if (!XYRequest.IsPost())
            {
                BindData(userinfo.userid);
                return;
            }

            string infostr = "";
            ///删除信息处理
            if (XYRequest.GetFormString("Supply") == "删除")
            {
                string id = XYRequest.GetFormString("SD_ID");
                if (id != "")
                {
                    int i = 0;
                    Supply supply = new Supply();
                    // SD_ID may hold several comma-separated IDs, for example "12,15"; Deletes
                    // runs only when all of them belong to the user, otherwise i is -1 and the
                    // failure message is shown.
                    i = IsOwnedByUser(id) ? supply.Deletes(id) : -1;
                    if (i >= 0)
                    {
                        infostr = "删除成功！";
                    }
                    else
                    {
                        infostr = "删除失败！";
                    }

                    GotoMsgBoxPage("<a href=\"" + config.WebURL + "user/" + "supplylistdated." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "\">" + (String)infostr + "</a>", config.WebURL + "user/" + "supplylistdated." + config.Suffix + "?ename=" + pageinfo.ModuleFlag);
                    BindData(userinfo.userid);
                    return;
                }
            }
                ///查询信息
            else if (XYRequest.GetFormString("submit_search") == "查询")
            {
                BindData(userinfo.userid);
                return;
            }
                ///重发信息
            else if (XYRequest.GetFormString("setadd") == "重发")
            {
                string ids = XYRequest.GetFormString("SD_ID");
                if (ids != "")
                {
                    foreach (string id in ids.Split(','))
                    {
                        // Each piece must be numeric, as Convert.ToInt64 throws otherwise, and it
                        // is converted before the ownership check runs.
                        long sdId = Convert.ToInt64(id.ToString());
                        string strwhere = " where SD_ID=" + sdId;
                        SupplyInfo sModel = new SupplyInfo();
                        Supply sBll = new Supply();
                        sModel = sBll.GetItem(sdId);
                        int j;
                        // Republishing sets the publish date to now and the end date to now plus
                        // the entry's UseFulDate days, e.g. UseFulDate 30 puts the end date 30
                        // days out.
                        j = IsOwnedByUser(id) ? Function.UpdateSD_refurbish("i_Supply", strwhere, "SD_PublishDate='" + Core.Utils.GetDateTime() + "' , SD_EndDate='" + DateTime.Now.AddDays((double)sModel.UseFulDate) + "'") : -1;
                        if (j >= 0)
                        {
                            infostr = "您选择的信息已被重发！";
                        }
                        else
                        {
                            infostr = "您选择的信息重发失败！";
                        }
                        // A message box is raised inside the loop, once per selected ID.
                        GotoMsgBoxPage("<a href=\"" + config.WebURL + "user/" + "supplylistdated." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "\">" + (String)infostr + "</a>", config.WebURL + "user/" + "supplylistdated." + config.Suffix + "?ename=" + pageinfo.ModuleFlag);
                    }
                    BindData(userinfo.userid);
                }

            }

        }

        public string number = "";

        public string audt = "";

        protected string infotype = "all";

        protected string key = "";



        /// <summary>
        /// A post is treated as a new search, so the page index resets to 1 and filters come from
        /// the form; on a GET they come from the query string, with the key unescaped.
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
                key = Core.Utils.JSunescape(XYRequest.GetQueryString("key")).Trim();
            }
            pageinfo.PageSize = 20;
        }

        /// <summary>
        /// Blank pieces are skipped, so an empty string returns true; any piece that fails to
        /// parse, or has no XYV_Supply row with that SD_ID and the current user's U_ID, makes the
        /// result false.
        /// </summary>
        private bool IsOwnedByUser(string ids)
        {
            foreach (string s in ids.Split(','))
            {
                if (s.Trim() == "")
                {
                    continue;
                }
                long sdId;
                if (!long.TryParse(s.Trim(), out sdId) || Function.GetRows("XYV_Supply", "SD_ID", " where SD_ID=" + sdId + " and U_ID=" + userinfo.userid) <= 0)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// 绑定数据。
        /// </summary>
        public void BindData(Int64 userId)
        {
            InitParam();
            // Each count compares SD_EndDate with the current time written into the SQL text, and
            // each is limited to this user and module.
            auditedcount = Function.GetRows(" XYV_Supply ", "SD_ID", " where  SD_EndDate>'" + System.DateTime.Now + "'  and  A_IsAudited=1 and U_ID=" + userId + " and moduleName='" + pageinfo.ModuleFlag + "'");
            auditingcount = Function.GetRows(" XYV_Supply ", "SD_ID", " where  SD_EndDate>'" + System.DateTime.Now + "'  and  A_IsAudited is null and U_ID=" + userId + " and moduleName='" + pageinfo.ModuleFlag + "'");
            notauditedcount = Function.GetRows(" XYV_Supply ", "SD_ID", " where  SD_EndDate>'" + System.DateTime.Now + "'  and  A_IsAudited=0 and U_ID=" + userId + " and moduleName='" + pageinfo.ModuleFlag + "'");
            datedcount = Function.GetRows("XYV_Supply", "SD_ID", " where SD_EndDate<'" + System.DateTime.Now + "' and U_ID=" + userId + " and moduleName='" + pageinfo.ModuleFlag + "'");
            string sqlStr = " where  SD_EndDate<'" + System.DateTime.Now + "' and  U_ID=" + userId + " and moduleName='" + pageinfo.ModuleFlag + "'";

            // An empty, "all" or non-integer infotype leaves the SD_Flag filter off.
            if (infotype != "" && infotype != "all")
            {
                int flag;
                if (int.TryParse(infotype, out flag))
                {
                    sqlStr = sqlStr + " and  SD_Flag=" + flag;
                }
            }
            if (key != "")
            {
                // Single quotes are doubled, so a key of O'Neil is matched as '%O''Neil%'.
                sqlStr = sqlStr + "  and SD_Title like '%" + key.Replace("'", "''") + "%'";
            }
            // PageCount receives the number of matching rows, which SetPagination takes together
            // with the page size of 20.
            pageinfo.PageCount = Function.GetRows(" XYV_Supply ", "SD_ID", sqlStr);
            SetPagination(pageinfo.PageIndex, "" + config.WebURL + "user/supplylistdated." + config.Suffix + "?ename=" + pageinfo.ModuleFlag, pageinfo.PageCount, pageinfo.PageSize);
            // One page of matching entries is fetched, sorted by publish date descending and keyed
            // on SD_ID.
            infolist = Function.GetPages(pageinfo.PageSize, pageinfo.PageIndex, sqlStr, " order by SD_PublishDate desc ", " XYV_Supply ", "SD_ID,SD_title,sd_publishdate,At_Path,S_URL,SD_Flag,SD_IsSupply,SD_ClickNum,isshop,SD_MessageNum,SD_EndDate,SD_Price,PT_Name,P_ID", " SD_ID ");
        }
    }
}
