/*
 * Renders the result screen after a user posts or edits information, and it requires a non-empty
 * U_ID cookie. On a non-post request it sets the header info, flags an empty UI_Name, picks a
 * status message into strmsg from the type query value and loads the user's audited supply rows.
 * On a post it only sets the header info. Without the cookie the page errors and a zero-delay meta
 * refresh sends the browser to the login page.
 */
using System;
using System.Data;
using DRALEVIA.Core;
using DRALEVIA.Template;
using DRALEVIA.Business;

namespace DRALEVIA.Page.user
{
    public class dis_post_step_3 : BasePage
    {

        /// <summary>
        /// Number of audited supply rows; it stays 0 when usersupply finds none.
        /// </summary>
        public int supplycount;
        public DataTable DT;
        public string ui_name = "";
        public string strmsg = "";
        public dis_post_step_3()
        {
            pageinfo.OnLoadEvents = "businessinfo();";
            if (Utils.GetCookie("U_ID") != "")
            {
                if (!XYRequest.IsPost())
                {
                    SetUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));//查询用户头部信息
                    UserInfo userpb = new UserInfo();
                    DataTable dt = userpb.GetDataTable(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    // Reads the first row without checking the count, so the user's UserInfo row
                    // must exist. ui_name becomes "1" when UI_Name is empty and stays ""
                    // otherwise.
                    if (dt.Rows[0]["UI_Name"].ToString() == "")
                    {
                        ui_name = "1";
                    }

                    // "success" and "editsuccess" report that the information was submitted for
                    // review, "yes" reports a duplicate post and "editdefeate" a failed edit. Any
                    // other value gives the failed-post message. Each message has a button to
                    // user/infoselect; the "yes" message uses the fixed path
                    // '/user/infoselect.aspx' instead of WebURL and Suffix.
                    if (XYRequest.GetQueryString("type") == "success")
                    {
                        strmsg += " <div class=\"gq_succe\">";
                        strmsg += "<span>发布成功,您的信息已提交审核!</span>您的信息<strong>24小时</strong>内上网，届时请上网查看。审核不通过，我们将邮件通知。<input type=\"button\" class=\"button\" value=\"点此继续发布\"  onclick =\"window.location.href='" + config.WebURL + "user/infoselect." + config.Suffix + "'\"/>";    
                        strmsg += " </div>";
                    }
                    else if (XYRequest.GetQueryString("type") == "yes")
                    {
                        strmsg += " <div class=\"gq_succe\">";
                        strmsg += "<span>您已经发布此信息,请您重新发布信息！<input type=\"button\" class=\"button\" value=\"点此继续发布\"  onclick =\"window.location.href='/user/infoselect.aspx'\"/>"; 
                        strmsg += " </div>";
                    }
                    else if (XYRequest.GetQueryString("type") == "editsuccess")
                    {
                        strmsg += " <div class=\"gq_succe\">";
                        strmsg += "<span>恭喜，您修改的信息已提交！</span>您的信息<strong>24小时</strong>内上网，届时请上网查看。审核不通过，我们将邮件通知。<input type=\"button\" class=\"button\" value=\"点此继续发布\"  onclick =\"window.location.href='" + config.WebURL + "user/infoselect." + config.Suffix + "'\"/>"; 
                        strmsg += " </div>";
                    }
                    else if (XYRequest.GetQueryString("type") == "editdefeate")
                    {
                        strmsg += " <div class=\"gq_succe\">";
                        strmsg += "<span>修改失败,您输入的信息错误，请重新修改！<input type=\"button\" class=\"button\" value=\"点此继续发布\"  onclick =\"window.location.href='" + config.WebURL + "user/infoselect." + config.Suffix + "'\"/>"; 
                        strmsg += " </div>";
                    }
                    else
                    {
                        strmsg += " <div class=\"gq_succe\">";
                        strmsg += "<span>发布失败,请您重新发布信息！<input type=\"button\" class=\"button\" value=\"点此继续发布\"  onclick =\"window.location.href='" + config.WebURL + "user/infoselect." + config.Suffix + "'\"/>"; 
                        strmsg += " </div>";
                    }

                    usersupply(Convert.ToInt64(Utils.GetCookie("U_ID")));
                }
                else
                {
                    // A posted request only refreshes the header, so strmsg stays empty and DT is
                    // not loaded.
                    SetUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));//查询用户头部信息
                }
            }
            else
            {
                pageinfo.PageError = 1;
                pageinfo.MsgboxText = "<a href=\"" + config.WebURL + "login." + config.Suffix + "\">您还没有登录，5秒种后自动跳转如果没有跳转请点击这里</a>";
                pageinfo.Meta += "<meta http-equiv=refresh content=\"0; url=" + config.WebURL + "login." + config.Suffix + "\">";
            
            }

        }
        public void usersupply(long U_ID)
        {
            // Takes all of the user's audited supply rows, newest SD_PublishDate first, without
            // paging.
            string wherelist = " where  A_IsAudited=1 and U_ID=" + U_ID;
            DT = Function.GetDataTable(wherelist,  "order by SD_PublishDate desc", "XYV_Supply");
            if (DT.Rows.Count > 0)
            {
                supplycount = DT.Rows.Count;
            }
        }
    }
}
