/*
 * Lists the signed-in user's job applications page by page and deletes the selected ones on
 * postback. OnLoad sets the title and a client-side load call, then runs GetList for a normal
 * request or DelData for a post. Both methods, and OnLoad itself, fill pageinfo's error fields
 * pointing back to the user home page and then rethrow.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Web.UI;
using DRALEVIA.Configuration;
using DRALEVIA.Core;
using DRALEVIA.Template;
using DRALEVIA.Business;
namespace DRALEVIA.Page.user
{
    /// <summary>
    /// 职位申请记录
    /// </summary>
    public class resumesend : UserBasePage
    {
        /// <summary>
        /// 总记录数
        /// </summary>
        public int Countss = 0;
        /// <summary>
        /// 列表数据源
        /// </summary>
        public DataTable dt = null;

        /// <summary>
        /// OnLoad事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.pageinfo.PageTitle = "职位申请记录";
            // Registers the inviteinfo() script call to run when the page loads.
            this.pageinfo.OnLoadEvents = " inviteinfo();";
            try
            {
                if (!pageinfo.IsPost)
                {
                    GetList();
                }
                else
                {
                    DelData();
                }
            }
            catch (Exception ex)
            {
                pageinfo.PageError = 1;
                pageinfo.MsgboxText = ex.Message.Replace("\n", "<br/>");
                pageinfo.MsgboxURL = "user." + config.Suffix;
                // The message fields are set before rethrowing, so they are filled even though the
                // exception propagates.
                throw ex;
            }
        }
        /// <summary>
        /// 获取列表
        /// </summary>
        public void GetList()
        {
            try
            {
                long temp = this.userinfo.userid;
                // userid is a long, so only digits enter this SQL filter.
                string where = "  where U_ID=" + temp.ToString();
                Resume bll = new Resume();
                // Counts rows with the same filter, so TotalRecord and the pagination links match
                // the rows fetched below.
                Countss = Function.GetRows(" XYV_JobResume ", " ER_ID ", where);
                this.pageinfo.PageSize = 8;
                this.pageinfo.TotalRecord = Countss;
                // Reads PageIndex from the request and falls back to 1 when it is absent.
                this.pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
                this.SetPagination(pageinfo.PageIndex, "" + config.WebURL + "user/resumesend." + config.Suffix + "", pageinfo.TotalRecord, pageinfo.PageSize);
                // Fetches one page of 8 rows with all columns, newest first by ER_ID.
                dt = bll.GetDataTable(pageinfo.PageSize, pageinfo.PageIndex, where, " order by ER_ID desc ", " XYV_JobResume ", " * ", " ER_ID ");
            }
            catch (Exception ex)
            {
                pageinfo.PageError = 1;
                pageinfo.MsgboxText = ex.Message.Replace("\n", "<br/>");
                pageinfo.MsgboxURL = "user." + config.Suffix;
                throw ex;
            }
        }
        /// <summary>
        /// 删除数据
        /// </summary>
        public void DelData()
        {
            try
            {
                string mid = XYRequest.GetFormString("SD_ID");
                // Accepts only comma-separated digit lists with optional spaces, such as "3,
                // 17,42", before passing the text on to Deletes. Empty or other input does
                // nothing, and dt stays null because GetList does not run on a postback.
                if (mid != "" && Regex.IsMatch(mid, @"^\s*\d+\s*(,\s*\d+\s*)*$"))
                {
                    Resume bll = new Resume();
                    // The two branches differ only in that a result of zero or less also sets
                    // MsgboxURL to the resume list. Both show a message and refresh back to this
                    // page after 2 seconds.
                    int tempID = bll.Deletes(mid);
                    if (tempID > 0)
                    {
                        pageinfo.PageError = 1;
                        pageinfo.MsgboxText = "<a href=\"" + config.WebURL + "user/resumesend." + config.Suffix + "\">删除失败，2秒钟自动跳转如果没有跳转请点此处！</a>";
                        pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "user/resumesend." + config.Suffix + "\"> ";
                    }
                    else
                    {
                        pageinfo.PageError = 1;
                        pageinfo.MsgboxText = "<a href=\"" + config.WebURL + "user/resumesend." + config.Suffix + "\">删除失败，2秒钟自动跳转如果没有跳转请点此处！</a>";
                        pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "user/resumesend." + config.Suffix + "\"> ";
                        pageinfo.MsgboxURL = "" + config.WebURL + "user/resumelist." + config.Suffix + "";
                    }
                }
            }
            catch (Exception ex)
            {
                pageinfo.PageError = 1;
                pageinfo.MsgboxText = ex.Message.Replace("\n", "<br/>");
                pageinfo.MsgboxURL = "user." + config.Suffix;
                throw ex;
            }
        }



    }
}
