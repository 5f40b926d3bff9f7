/*
 * Defines two pages, one in the person area and one in the user area, that list the signed-in
 * account's job application records eight per page and delete selected ones. A plain request loads
 * one page of rows from XYV_JobResume filtered by the current user id. A postback reads the
 * comma-separated SD_ID form field, keeps only ids the user owns, deletes them, and shows a
 * message that refreshes after two seconds. The two classes share this flow and differ in base
 * page, URLs and error handling.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using DRALEVIA.Core;
using DRALEVIA.Business;
using DRALEVIA.Configuration;
using DRALEVIA.Model;
using System.Data;
using System.Collections.Generic;

namespace DRALEVIA.Page.person
{
    /// <summary>
    /// Resume 职位申请记录
    /// </summary>
    public class resumesend : PersonBasePage
    {
        /// <summary>
        /// 当前登陆会员名
        /// </summary>
        public string ui_name = "";
        /// <summary>
        /// 条件数
        /// </summary>
        public int Countss = 0;
        /// <summary>
        /// 域名
        /// </summary>
        public string domainhost = "";
        /// <summary>
        /// 列表数据集
        /// </summary>
        public DataTable infolist;

        /// <summary>
        /// 页面加载
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = "职位申请记录";
            // A first request shows the list; any postback is treated as a delete, and no list is
            // loaded on that pass.
            if (pageinfo.IsPost == false)
            {
                GetList();
            }
            else
            {
                DelData();
            }
        }

        /// <summary>
        /// 列表数据
        /// </summary>
        public void GetList()
        {
            try
            {
                long UserID = userinfo.userid;
                domainhost = config.WebURL.Replace("http://", "");
                domainhost = domainhost.Substring(0, domainhost.Length - 1);
                domainhost = domainhost.Substring(domainhost.IndexOf(".") + 1);
                // Both the count and the page query are scoped by this user id, so only the
                // member's own records appear.
                string where = "  where U_ID=" + UserID;
                //实例化业务逻辑层
                DRALEVIA.Business.Resume Resume = new DRALEVIA.Business.Resume();
                //前台信息列表记录总数
                Countss = Function.GetRows(" XYV_JobResume ", " ER_ID ", where);
                //数据列表显示8条记录
                pageinfo.PageSize = 8;
                pageinfo.TotalRecord = Countss;
                pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
                // PageIndex comes from the request and defaults to 1; the total is set first so
                // the pager can compute its pages.
                SetPagination(pageinfo.PageIndex, config.WebURL + "person/resumesend." + config.Suffix, pageinfo.TotalRecord, pageinfo.PageSize);
                //列表数据 
                infolist = Resume.GetDataTable(pageinfo.PageSize, pageinfo.PageIndex, where, " order by ER_ID desc ", " XYV_JobResume ", " * ", " ER_ID ");
            }
            catch (Exception the)
            {
                // Newlines in the error become line breaks for the message box, and the exception
                // is rethrown so the caller still sees it.
                pageinfo.PageError = 1;
                pageinfo.MsgboxText = the.Message.Replace("\n", "<br/>");
                throw the;
            }
        }
        /// <summary>
        /// Filters a comma-separated id list to ids the current user owns: each piece is trimmed
        /// and parsed as a long, skipped if parsing fails, and kept only if a count query finds it
        /// under this U_ID. For "12, abc ,15" with only 15 owned, the result is "15". Each id costs
        /// one query, and a list with no owned ids yields an empty string.
        /// </summary>
        private string GetOwnedIDs(string erids)
        {
            List<string> owned = new List<string>();
            foreach (string item in erids.Split(','))
            {
                long id;
                if (long.TryParse(item.Trim(), out id) && Function.GetRows(" XYV_JobResume ", " ER_ID ", "  where U_ID=" + userinfo.userid + " and ER_ID=" + id) > 0)
                {
                    owned.Add(id.ToString());
                }
            }
            return string.Join(",", owned);
        }
        public void DelData()
        {
            string erids = XYRequest.GetFormString("SD_ID");

            // An empty selection sets no message, and since GetList is skipped on postbacks no
            // list data is loaded either.
            if (erids != "")
            {
                DRALEVIA.Business.Resume Resume = new DRALEVIA.Business.Resume();
                string ownedIds = GetOwnedIDs(erids);
                // Deletes only ever receives owned ids; when none remain the result is 0 and the
                // failure message is shown.
                int Result = ownedIds != "" ? Resume.Deletes(ownedIds) : 0;
                
                if (Result > 0)
                {
                    pageinfo.PageError = 1;
                    pageinfo.MsgboxText = "<a href=\"" + config.WebURL + "person/resumesend." + config.Suffix + "\">删除成功，2秒钟自动跳转如果没有跳转请点此处！</a>";

                    // The meta refresh returns to the list after two seconds, while the link in
                    // the text lets the user go back at once.
                    pageinfo.Meta += "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "person/resumesend." + config.Suffix + "\"> ";
                    pageinfo.MsgboxURL = config.WebURL + "person/resumesend." + config.Suffix + "";
                }
                else
                {
                    pageinfo.PageError = 1;
                    pageinfo.MsgboxText = "<a href=\"" + config.WebURL + "person/resumesend." + config.Suffix + "\">删除失败，2秒钟自动跳转如果没有跳转请点此处！</a>";

                    pageinfo.Meta += "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "person/resumesend." + config.Suffix + "\"> ";
                    // On failure the message box points to resumelist, not to the resumesend page
                    // the refresh targets.
                    pageinfo.MsgboxURL = "" + config.WebURL + "person/resumelist." + config.Suffix + "";
                }
            }
        }
    }
}

namespace DRALEVIA.Page.user
{
    /// <summary>
    /// Resume 申请记录
    /// </summary>
    public class resumesend : UserBasePage
    {
        /// <summary>
        /// 条件数
        /// </summary>
        public int Countss = 0;
        /// <summary>
        /// 列表数据集
        /// </summary>
        public DataTable dt;

        /// <summary>
        /// Runs the same list-or-delete choice as the person page, but any error sets the message
        /// box to return to the user-center start page before it is rethrown.
        /// </summary>
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = "职位申请记录";
            // Registers inviteinfo() as the page's load script.
            pageinfo.OnLoadEvents = " inviteinfo();";

            try
            {
                if (pageinfo.IsPost == false)
                {
                    GetList();
                }
                else
                {
                    DelData();
                }
            }
            catch (Exception the)
            {
                pageinfo.PageError = 1;
                pageinfo.MsgboxText = the.Message.Replace("\n", "<br/>");
                pageinfo.MsgboxURL = "user." + config.Suffix + "";
                throw the;
            }

        }

        /// <summary>
        /// 列表数据
        /// </summary>
        public void GetList()
        {
            try
            {
                long UserID = userinfo.userid;
                string where = "  where U_ID=" + UserID;
                //实例化业务逻辑层
                DRALEVIA.Business.Resume Resume = new DRALEVIA.Business.Resume();

                //前台信息列表记录总数
                Countss = Function.GetRows(" XYV_JobResume ", " ER_ID ", where);

                //数据列表显示8条记录
                pageinfo.PageSize = 8;
                pageinfo.TotalRecord = Countss;
                pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
                // Unlike the person page, no domain is derived here; the pager links to the
                // user-area list.
                SetPagination(pageinfo.PageIndex, "" + config.WebURL + "user/resumesend." + config.Suffix + "", pageinfo.TotalRecord, pageinfo.PageSize);

                //列表数据 
                dt = Resume.GetDataTable(pageinfo.PageSize, pageinfo.PageIndex, where, " order by ER_ID desc ", " XYV_JobResume ", " * ", " ER_ID ");

            }
            catch (Exception the)
            {
                pageinfo.PageError = 1;
                pageinfo.MsgboxText = the.Message.Replace("\n", "<br/>");
                pageinfo.MsgboxURL = "user." + config.Suffix + "";
                throw the;
            }
        }

        private string GetOwnedIDs(string erids)
        {
            List<string> owned = new List<string>();
            foreach (string item in erids.Split(','))
            {
                long id;
                if (long.TryParse(item.Trim(), out id) && Function.GetRows(" XYV_JobResume ", " ER_ID ", "  where U_ID=" + userinfo.userid + " and ER_ID=" + id) > 0)
                {
                    owned.Add(id.ToString());
                }
            }
            return string.Join(",", owned);
        }

        /// <summary>
        /// Errors are caught both here and in OnLoad, so the message box fields are set twice on
        /// failure before the exception propagates.
        /// </summary>
        public void DelData()
        {
            try
            {
                string erids = XYRequest.GetFormString("SD_ID");

                if (erids != "")
                {
                    DRALEVIA.Business.Resume Resume = new DRALEVIA.Business.Resume();
                    string ownedIds = GetOwnedIDs(erids);
                    int Result = ownedIds != "" ? Resume.Deletes(ownedIds) : 0;

                    if (Result > 0)
                    {
                        pageinfo.PageError = 1;
                        pageinfo.MsgboxText = "<a href=\"" + config.WebURL + "user/resumesend." + config.Suffix + "\">删除成功，2秒钟自动跳转如果没有跳转请点此处！</a>";

                        // On success only the text and refresh are set; MsgboxURL keeps whatever
                        // value it already had.
                        pageinfo.Meta += "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "user/resumesend." + config.Suffix + "\"> ";
                    }
                    else
                    {
                        pageinfo.PageError = 1;
                        pageinfo.MsgboxText = "<a href=\"" + config.WebURL + "user/resumesend." + config.Suffix + "\">删除失败，2秒钟自动跳转如果没有跳转请点此处！</a>";

                        pageinfo.Meta += "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "user/resumesend." + config.Suffix + "\"> ";
                        pageinfo.MsgboxURL = "" + config.WebURL + "user/resumelist." + config.Suffix + "";
                    }
                }
            }
            catch (Exception the)
            {
                pageinfo.PageError = 1;
                pageinfo.MsgboxText = the.Message.Replace("\n", "<br/>");
                pageinfo.MsgboxURL = "user." + config.Suffix + "";
                throw the;
            }
        }
    }

}
