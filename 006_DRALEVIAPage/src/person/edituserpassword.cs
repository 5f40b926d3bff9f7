/*
 * Lets a signed-in user change their password from a posted form. OnLoad sets the title and, on a
 * POST, hands off to ModifyPassword. ModifyPassword hashes the submitted old password and compares
 * it with the user's stored record from UserReg. On a match it saves the hash of the new password,
 * writes that hash to a cookie and, when the DZ plugin is enabled, passes the change on to the
 * plugin. Each outcome is reported through pageinfo's error flag, message text and redirect URL.
 */
using System;
using System.Data;
using DRALEVIA.Configuration;
using DRALEVIA.Core;
using DRALEVIA.Plugin.DZ;
using DRALEVIA.Template;
using DRALEVIA.Business;
using DRALEVIA.Model;

namespace DRALEVIA.Page.person
{
    public class edituserpassword : PersonBasePage
    {
        public DataTable infolist=null;
        DRALEVIA.Business.UserInfo ui = new DRALEVIA.Business.UserInfo();
        public string ui_name = "";
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = "修改密码";
            if (userinfo.userid.ToString() != "")
            {
                // A GET request only renders the form; the change runs on POST, and OnLoad returns
                // right after it.
                if (XYRequest.IsPost())
                {
                   this.ModifyPassword(userinfo.userid);
                   return;                      
                }
            }
            else
            {
                // Sets the error flag with a login link as the message, plus a meta refresh that
                // points the browser at the login page after 2 seconds.
                pageinfo.PageError = 1;
                pageinfo.MsgboxText = "<a href=\"" + config.WebURL + "login."+config.Suffix+"\">您还没有登录！！</a>";
                pageinfo.Meta += "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "login." + config.Suffix + "\"> ";
            }
        }
        
        private void ModifyPassword(Int64 U_ID)
        {
            UserReg ur = new UserReg();
            long id = userinfo.userid;
            string p = XYRequest.GetFormString("oldpad");
            // The posted old password is hashed with Security.Instance.Md5value so it can be
            // compared with the value kept in urinfo.Password.
            string op = SecurityUtil.MD5(p,Security.Instance.Md5value);
            UserRegInfo urinfo = ur.GetItem(id);
            // No record for the current user ends the attempt with a failure message and a link
            // back to the form.
            if (urinfo == null)
            {
                pageinfo.PageError = 1;
                pageinfo.MsgboxText = "修改失败！";
                pageinfo.MsgboxURL = config.WebURL + "user/edituserpassword." + config.Suffix;
                return;               
            }
            if (urinfo.Password.ToString().Equals(op))
            {
                string accounts = urinfo.LoginName;
                string pad = XYRequest.GetFormString("pwd");
                string npad = SecurityUtil.MD5(pad, Security.Instance.Md5value);
                int flag = 0;
                // UpdatePassWord's result is cast to int; zero or more counts as success, a
                // negative value as failure.
                flag = (int)ur.UpdatePassWord(id, npad);
                if (flag>=0)
                {
                    // The new hash replaces the value held in the PassWord cookie.
                    DRALEVIA.Core.Utils.WriteCookie("PassWord", npad);
                    if (DRALEVIA.Plugin.DZ.Config.Instance.IsEnabled)
                    {
                        // The plugin receives the login name and the plain old and new passwords,
                        // not their hashes.
                        DRALEVIA.Plugin.DZ.Command.ModifyPwd(accounts, p, pad);
                    }
                    pageinfo.PageError = 1;
                    pageinfo.MsgboxText = "修改成功！\n 系统会在5秒后自动跳转到指定页面！";
                    pageinfo.Meta += "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "person/index." + config.Suffix + "\"> ";
                    pageinfo.MsgboxURL = config.WebURL + "person/index."+config.Suffix;
                    return;
                }
                else
                {
                    pageinfo.PageError = 1;
                    pageinfo.MsgboxText = "修改失败！";
                    pageinfo.MsgboxURL = config.WebURL + "person/edituserpassword." + config.Suffix;
                    return;
                }
            }
            else
            {
                pageinfo.PageError = 1;
                pageinfo.MsgboxText = "原密码不正确！";
                pageinfo.MsgboxURL = config.WebURL + "person/edituserpassword." + config.Suffix;
                return;
            }
        }
    }
}
