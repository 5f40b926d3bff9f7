/*
 * Lists the logged-in member's not-approved supply items that have not yet expired, for one module
 * taken from ename with offer as the default. A GET binds the list. A POST either deletes the
 * posted SD_ID values and redirects through a message box, or rebinds using the search form's flag
 * and title filters. BindData calls InitParam for paging and filters, computes four status counts,
 * then loads one page ordered by publish date.
 */
using System;
using System.Data;
using DRALEVIA.Configuration;
using DRALEVIA.Core;
using DRALEVIA.Business;

namespace DRALEVIA.Page.user
{
    /// <summary>
    /// 页面：发布信息管理列表。
    /// </summary>
    public class supplynotauditing : UserBasePage
    {
        public DataTable infolist;
        public int auditedcount;
        public int auditingcount;

        public int notauditedcount;

        public int datedcount;

        /// <summary>
        /// 模块信息
        /// </summary>
        protected ModuleInfo module;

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
            pageinfo.ModuleFlag = enameStr;
            module = moduleConfig.GetItem(enameStr);

            // The title is the module's CName followed by 列表.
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
                    // Deletes takes the whole posted SD_ID value, and any non-negative result is
                    // reported as success.
                    i = supply.Deletes(id);
                    if (i >= 0)
                    {
                        infostr = "删除成功！";
                    }
                    else
                    {
                        infostr = "删除失败！";
                    }

                    GotoMsgBoxPage("<a href=\"" + config.WebURL + "user/supplynotauditing." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "\">" + (String)infostr + "</a>", config.WebURL + "user/supplynotauditing." + config.Suffix + "?ename=" + pageinfo.ModuleFlag);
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
        }

        public string number = "";

        public string audt = "";

        protected string infotype = "all";

        protected string key = "";



        /// <summary>
        /// Resets infotype to all. A POST then takes infotype and key from the form and restarts at
        /// page 1, while a GET reads PageIndex, infotype and the escaped key from the query. The
        /// page size is fixed at 20.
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
        /// 绑定数据。
        /// </summary>
        /// <param name="userId">用户ID</param>
        public void BindData(Int64 userId)
        {
            InitParam();
            // The counters compare SD_EndDate with the current date and time. Three counters cover
            // the audit states of items still in date, and datedcount covers items already past
            // their end.
            auditedcount = Function.GetRows(" XYV_Supply ", "SD_ID", " where  SD_EndDate>'" + System.DateTime.Now + "' and  A_IsAudited=1 and U_ID=" + userId + " and ModuleName='" + pageinfo.ModuleFlag + "'");
            auditingcount = Function.GetRows(" XYV_Supply ", "SD_ID", " where   SD_EndDate>'" + System.DateTime.Now + "' and A_IsAudited is null and U_ID=" + userId + " and ModuleName='" + pageinfo.ModuleFlag + "'");
            notauditedcount = Function.GetRows(" XYV_Supply ", "SD_ID", " where   SD_EndDate>'" + System.DateTime.Now + "' and A_IsAudited=0 and U_ID=" + userId + " and ModuleName='" + pageinfo.ModuleFlag + "'");
            datedcount = Function.GetRows("XYV_Supply", "SD_ID", " where SD_EndDate<'" + System.DateTime.Now + "' and U_ID=" + userId + " and ModuleName='" + pageinfo.ModuleFlag + "'");

            // The list compares against today's date only, via ToShortDateString, and requires
            // A_IsAudited=0, so approved and pending items are left out.
            string sqlStr = " where SD_EndDate>'" + System.DateTime.Now.ToShortDateString() + "' and A_IsAudited=0 and U_ID=" + userId + " and ModuleName='" + pageinfo.ModuleFlag + "'";
            
            
            // An infotype of all or empty applies no flag filter. A value of 3 adds SD_Flag=3, and
            // text that does not parse is skipped.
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
                // Quotes are doubled for the SQL literal, so a key of it's becomes it''s inside
                // the LIKE pattern.
                sqlStr = sqlStr + "  and SD_Title like '%" + key.Replace("'", "''") + "%'";
            }
            pageinfo.PageCount = Function.GetRows(" XYV_Supply ", "SD_ID", sqlStr);
            // The pager links carry infotype and the escaped key, and InitParam reads them back on
            // a GET, so the filters are kept while paging.
            SetPagination(pageinfo.PageIndex, "" + config.WebURL + "user/supplynotauditing." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "&infotype=" + infotype + "&key=" + Core.Utils.JSEscape(key), pageinfo.PageCount, pageinfo.PageSize);
            infolist = Function.GetPages(pageinfo.PageSize, pageinfo.PageIndex, sqlStr, " order by SD_PublishDate desc ", " XYV_Supply ", "SD_ID,SD_title,sd_publishdate,At_Path,S_URL,SD_Flag,SD_IsSupply,SD_ClickNum,isshop,SD_MessageNum,SD_EndDate,SD_Price,PT_Name,P_ID", " SD_ID ");
        }
    }
}
