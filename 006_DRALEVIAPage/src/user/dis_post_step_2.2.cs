/*
 * Renders the page shown after a user submits or edits a listing. On a GET it picks a status
 * message from the type query value, then loads the user's latest audited supply entries for the
 * template. Posts do nothing beyond the base page setup and the onload script name.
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
using DRALEVIA.Business;
using DRALEVIA.Core;
using DRALEVIA.Model;
using DRALEVIA.Label;

namespace DRALEVIA.Page.user
{
    public class dis_post_step_2:UserBasePage
    {
        /// <summary>
        /// Stays at its default 0 when the user has no audited supply rows.
        /// </summary>
        public int supplycount;
        /// <summary>
        /// HTML snippet for the template, built by appending to an empty string on each request.
        /// </summary>
        public string strmsg = "";
        public DataTable infolist = null;
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.OnLoadEvents = "businessinfo();";
            if (!XYRequest.IsPost())
            {
                // Recognised type values are success, yes (duplicate name), editsuccess and
                // editdefeate. Anything else, including a missing value, shows the generic publish
                // failure text.
                if (XYRequest.GetQueryString("type") == "success")
                {
                    strmsg += " <div class=\"gq_succe\">";
                    //写信息提示语
                    strmsg += @"<span>发布成功,您的信息已提交审核!</span>您的信息<strong>24小时</strong>内上网，届时请上网查看。审核不通过，我们将邮件通知。<input type=""button"" class=""button"" value=""点此继续发布""  onclick =""window.location.href='" + config.WebURL + @"user/infoselect." + config.Suffix + @"'""/>";
                    strmsg += " </div>";
                }
                else if (XYRequest.GetQueryString("type") == "yes")
                {
                    strmsg += " <div class=\"gq_succe\">";
                    // Unlike the other branches, this link is site-root relative and uses
                    // config.suffix, not config.WebURL with config.Suffix.
                    strmsg = strmsg + "<span>发布失败，存在重名信息,请您重新发布！<input type=\"button\" class=\"button\" value=\"点此继续发布\"  onclick =\"window.location.href='/user/infoselect." + config.suffix + "'\"/>";
                    strmsg += " </div>";
                }
                else if (XYRequest.GetQueryString("type") == "editsuccess")
                {
                    strmsg += " <div class=\"gq_succe\">";
                    //写信息提示语
                    strmsg += @"<span>恭喜，您修改的信息已提交！</span>您的信息<strong>24小时</strong>内上网，届时请上网查看。审核不通过，我们将邮件通知。<input type=""button"" class=""button"" value=""点此继续发布""  onclick =""window.location.href='" + config.WebURL + @"user/infoselect." + config.Suffix + @"'""/>";
                    strmsg += " </div>";
                }
                else if (XYRequest.GetQueryString("type") == "editdefeate")
                {
                    strmsg += " <div class=\"gq_succe\">";
                    //写信息提示语
                    strmsg += @"<span>修改失败,您输入的信息错误，请重新修改！<input type=""button"" class=""button"" value=""点此继续发布""  onclick =""window.location.href='" + config.WebURL + @"user/infoselect." + config.Suffix + @"'""/>";
                    strmsg += " </div>";
                }
                else
                {
                    strmsg += " <div class=\"gq_succe\">";
                    //写信息提示语
                    strmsg += @"<span>发布失败,请您重新发布信息！<input type=""button"" class=""button"" value=""点此继续发布""  onclick =""window.location.href='" + config.WebURL + @"user/infoselect." + config.Suffix + @"'""/>";
                    strmsg += " </div>";
                }


                // Runs after every GET branch, whatever status message was chosen.
                usersupply(userinfo.userid); //默认读取供应信息
            }

        }

        public void usersupply(long U_ID)
        {
            // Only rows with AuditingState 1 belonging to this user are selected; the id is a
            // long, so it enters the condition as plain digits.
            string conditions = " AuditingState=1 and U_ID=" + U_ID.ToString();
            // Takes at most 10 rows, newest SD_PublishDate first, with only the title and date
            // columns.
            infolist = DRALEVIA.Business.Utils.ExecuteTable("xyv_supply", "SD_Title,SD_PublishDate", conditions, "SD_PublishDate desc", 10);
            if (infolist.Rows.Count > 0)
            {
                supplycount = infolist.Rows.Count;
            }

        }

    }
}
