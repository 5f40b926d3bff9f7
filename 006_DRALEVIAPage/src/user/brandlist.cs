/*
 * Brand management page in the user center. On a post whose barnd field holds the delete caption,
 * it deletes the ids posted in sd_id and passes a result message to GotoMsgBoxPage. BindData then
 * loads the list: it calls InitParam for page index and search key, counts the user's brands by
 * audit state, and pages through only the audited brands, optionally filtered by key against
 * B_Type.
 */
using System;
using System.Data;
using DRALEVIA.Configuration;
using DRALEVIA.Core;
using DRALEVIA.Business;
using DRALEVIA.Model;
using DRALEVIA.Template;
using DRALEVIA.Label;

namespace DRALEVIA.Page.user
{
    public class brandlist : UserBasePage
    {
        public DataTable infolist;
        /// <summary>
        /// auditedcount, auditingcount and notauditedcount count this user's brands with
        /// A_IsAudited of 1, null and 0.
        /// </summary>
        public int auditedcount;
        public int notauditedcount;
        public int auditingcount;
        public int summessage;
        protected string key = "";

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.OnLoadEvents = "businessinfo();";
            pageinfo.PageTitle = "品牌信息管理";
            string msg = "";
            if (XYRequest.IsPost())
            {
                if (XYRequest.GetFormString("barnd") == "删除")
                {
                    Brand brand = new Brand();
                    string barndids = "";
                    barndids = XYRequest.GetFormString("sd_id");
                    if (barndids.ToString() != "")
                    {
                        int result = 0;
                        // Delete gets the raw comma list from sd_id; any result of zero or more is
                        // reported as success, and only a negative one as failure.
                        result = brand.Delete(barndids);
                        if (result >= 0)
                        {
                            msg = "删除成功！";
                        }
                        else
                        {
                            msg = "删除失败！";
                        }
                        GotoMsgBoxPage(msg,
                        config.WebURL + "user/brandlist." + config.Suffix + "?key="
                        + DRALEVIA.Core.Utils.JSEscape(key));
                    }
                }
            }
            BindData();
        }

        /// <summary>
        /// A post, such as a search, always restarts at page 1 and takes key from the form. A GET
        /// takes PageIndex (default 1) and unescapes key from the query string, reversing the
        /// JSEscape used in pagination links.
        /// </summary>
        private void InitParam()
        {
            if (XYRequest.IsPost())
            {
                pageinfo.PageIndex = 1;
                key = XYRequest.GetFormString("key").Trim();
            }
            else
            {
                pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
                key = DRALEVIA.Core.Utils.JSunescape(XYRequest.GetQueryString("key")).Trim();
            }
            pageinfo.PageSize = 20;
        }

        public void BindData()
        {
            InitParam();
            auditedcount = Function.GetRows(" XYV_Barnd ", "B_ID", " where A_IsAudited=1 and U_ID=" + userinfo.userid + "");
            auditingcount = Function.GetRows(" XYV_Barnd ", "B_ID", " where A_IsAudited is null and U_ID=" + userinfo.userid + "");
            notauditedcount = Function.GetRows(" XYV_Barnd ", "B_ID", " where A_IsAudited=0 and U_ID=" + userinfo.userid + "");
            string where = " where A_IsAudited=1  and  U_ID=" + userinfo.userid + "";
            // The key narrows only the list query, not the three counts; single quotes are doubled
            // so they stay inside the LIKE literal.
            if ("" != key)
            {
                where += " and B_Type like '%" + key.Replace("'", "''") + "%'";
            }
            // PageCount receives the matching row count from GetRows.
            pageinfo.PageCount = Function.GetRows(" XYV_Barnd ", "B_ID", where);
            SetPagination(pageinfo.PageIndex,
                "" + config.WebURL + "user/brandlist." + config.Suffix + "?key=" + DRALEVIA.Core.Utils.JSEscape(key), pageinfo.PageCount, pageinfo.PageSize);

            infolist = Function.GetPages(pageinfo.PageSize, pageinfo.PageIndex,
            where, " order by addtime desc ",
            " XYV_Barnd ", "*", " B_ID ");
        }
    }
}
