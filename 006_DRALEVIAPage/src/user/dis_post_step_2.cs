/*
 * Shows the outcome page after a user posts or edits supply information. On a non-post request,
 * the type query value picks one of five HTML notices, each with a button back to the info
 * selection page, and the notice is appended to strmsg. After that, the user's audited supply
 * records are loaded for display.
 */
namespace DRALEVIA.Page.user
{
    using System;
    using DRALEVIA.Configuration;
    using DRALEVIA.Core;
    using DRALEVIA.Template;
    using System.Data;
    public class dis_post_step_2 : UserBasePage
    {
        /// <summary>
        /// Number of rows loaded by usersupply; stays 0 when the user has none.
        /// </summary>
        public int supplycount = 0;
        public DataTable infolist = null;
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.pageinfo.OnLoadEvents = "businessinfo();";
            // Notices are appended, not assigned, so any text already in strmsg stays ahead of
            // them.
            if (!XYRequest.IsPost())
            {
                // success, yes, editsuccess and editdefeate each get their own text; any other
                // value, including a missing type, falls through to the generic failure notice.
                if (XYRequest.GetQueryString("type") == "success")
                {
                    this.strmsg = this.strmsg + " <div class=\"gq_succe\">";
                    this.strmsg = this.strmsg + "<span>发布成功,您的信息已提交审核!</span>您的信息<strong>24小时</strong>内上网，届时请上网查看。审核不通过，我们将邮件通知。<input type=\"button\" class=\"button\" value=\"点此继续发布\"  onclick =\"window.location.href='" + config.WebURL + "user/infoselect." + config.Suffix + "'\"/>";
                    this.strmsg = this.strmsg + " </div>";
                }
                else if (XYRequest.GetQueryString("type") == "yes")
                {
                    this.strmsg = this.strmsg + " <div class=\"gq_succe\">";
                    this.strmsg = this.strmsg + "<span>发布失败，存在重名信息,请您重新发布！<input type=\"button\" class=\"button\" value=\"点此继续发布\"  onclick =\"window.location.href='/user/infoselect." + config.suffix + "'\"/>";
                    this.strmsg = this.strmsg + " </div>";
                }
                else if (XYRequest.GetQueryString("type") == "editsuccess")
                {
                    this.strmsg = this.strmsg + " <div class=\"gq_succe\">";
                    this.strmsg = this.strmsg + "<span>恭喜，您修改的信息已提交！</span>您的信息<strong>24小时</strong>内上网，届时请上网查看。审核不通过，我们将邮件通知。<input type=\"button\" class=\"button\" value=\"点此继续发布\"  onclick =\"window.location.href='" + config.WebURL + "user/infoselect." + config.Suffix + "'\"/>";
                    this.strmsg = this.strmsg + " </div>";

                }
                else if (XYRequest.GetQueryString("type") == "editdefeate")
                {
                    this.strmsg = this.strmsg + " <div class=\"gq_succe\">";
                    this.strmsg = this.strmsg + "<span>修改失败,您输入的信息错误，请重新修改！<input type=\"button\" class=\"button\" value=\"点此继续发布\"  onclick =\"window.location.href='" + config.WebURL + "user/infoselect." + config.Suffix + "'\"/>";
                    this.strmsg = this.strmsg + " </div>";

                }
                else
                {
                    this.strmsg = this.strmsg + " <div class=\"gq_succe\">";
                    this.strmsg = this.strmsg + "<span>发布失败,请您重新发布信息！<input type=\"button\" class=\"button\" value=\"点此继续发布\"  onclick =\"window.location.href='" + config.WebURL + "user/infoselect." + config.Suffix + "'\"/>";
                    this.strmsg = this.strmsg + " </div>";
                }
                // Runs after the notice for every type value, so the supply list is shown whatever
                // the outcome.
                usersupply(this.userinfo.userid);
            }
        }
        public void usersupply(long U_ID)
        {
            // Only audited rows of this user are kept; the clause carries its own "where" keyword,
            // just as the order argument carries its "order by".
            string strWhere = " where  A_IsAudited=1 and U_ID=" + U_ID.ToString() + "";
            infolist = DRALEVIA.Core.Function.GetDataTable(strWhere, "order by SD_PublishDate desc", "XYV_Supply");
            if (infolist.Rows.Count > 0)
            {
                supplycount = infolist.Rows.Count;
            }
        }
        public string strmsg = "";
    }
}
