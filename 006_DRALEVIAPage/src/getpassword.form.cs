/*
 * On a post, checks the user's answer and email, mails a new password, and only after the mail is
 * sent stores its MD5 hash; every outcome ends in a message box.
 */
using System;
using DRALEVIA.Business;
using DRALEVIA.Configuration;
using DRALEVIA.Core;
using DRALEVIA.Model;

namespace DRALEVIA.Page
{
    /// <summary>
    /// 找回密码：提交的用户名（username）、注册时问题的答案（answer）与注册邮箱（email）都相符时，
    /// 生成新密码，以邮件发给会员，并按注册的方式（MD5 加 Md5value）存入；不符时提示，不作修改
    /// </summary>
    public partial class getpassword
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // A plain GET just shows the empty form.
            if (!pageinfo.IsPost)
                return;
            string back = config.WebURL + "getpassword." + config.Suffix;
            UserReg reg = new UserReg();
            UserRegInfo info = reg.GetItem(XYRequest.GetFormString("username").Trim());
            // 注册时答案与邮箱去掉首尾空格并转为小写后存入
            string answer = XYRequest.GetFormString("answer").Trim().ToLower();
            string email = XYRequest.GetFormString("email").Trim().ToLower();
            // The answer must match the stored one exactly after lowercasing, while the email
            // match ignores case. An empty answer is always rejected.
            if (info == null || answer == "" || info.Answer != answer || !info.Email.Equals(email, StringComparison.OrdinalIgnoreCase))
            {
                GotoMsgBoxPage("用户名、问题答案或邮箱不正确！", 3, back);
                return;
            }
            // Takes the first 8 of the 32 hex digits a new GUID gives in "N" format.
            string password = Guid.NewGuid().ToString("N").Substring(0, 8);
            // LoginName is HTML-encoded; the hex password needs no encoding.
            string body = "<p>" + System.Web.HttpUtility.HtmlEncode(info.LoginName) + "，您好！</p><p>您在" + webInfo.WebName + "的新密码是：<b>" + password + "</b></p>"
                + "<p>请登录 <a href=\"" + config.WebURL + "login." + config.Suffix + "\">" + config.WebURL + "login." + config.Suffix + "</a> 后修改密码。</p>";
            // The mail is sent first, so if sending fails the stored password stays unchanged.
            if (!DRALEVIA.Business.Utils.SendMail(info.Email, webInfo.WebName + "--新密码", body))
            {
                GotoMsgBoxPage("邮件发送失败，密码未修改！", 3, back);
                return;
            }
            // Hashed with SecurityUtil.MD5 and the Md5value from Security.Instance, so the new
            // password can be checked at login like one set at registration.
            reg.UpdatePassWord(info.UserId, SecurityUtil.MD5(password, Security.Instance.Md5value));
            GotoMsgBoxPage("新密码已发到您的注册邮箱！", 5, config.WebURL + "login." + config.Suffix);
        }
    }
}
