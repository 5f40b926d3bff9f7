/*
 * Handles the password change form for the signed-in user. On post it hashes the old password with
 * SecurityUtil.MD5 and the configured Md5value and compares it with the stored hash. On a match it
 * writes the new hash, rewrites the PassWord cookie and, when the DZ plugin is enabled, passes the
 * change on. Every outcome sets PageError to 1 with a message and a return URL.
 */
using System;
using DRALEVIA.Core;
using DRALEVIA.Business;
using DRALEVIA.Model;
using DRALEVIA.Configuration;
using DRALEVIA.Plugin.DZ;
using System.Data;

namespace DRALEVIA.Page.user
{
    public class edituserpassword : UserBasePage
    {
        UserInfo ui = new UserInfo();
        public DataTable dt;

        public string ui_name = "";
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = "修改密码";
            pageinfo.OnLoadEvents = "basicinfo();";
            // A GET only shows the form; nothing is read or changed.
            if (!XYRequest.IsPost())
            {
                return;
            }
            else
            {
                ModifyPassword(userinfo.userid);
            }
        }
        /// <summary>
        /// 修改密码
        /// </summary>
        /// <param name="U_ID">用户编号</param>
        private void ModifyPassword(long U_ID)
        {
            UserReg userReg = new UserReg();
            long id = userinfo.userid;
            string pwd = XYRequest.GetFormString("oldpad");
            string old = SecurityUtil.MD5(pwd, Security.Instance.Md5value);
            UserRegInfo usInfo = userReg.GetItem(id);
            // A missing user record ends with a failure message that points back to this form.
            if (usInfo == null)
            {
                pageinfo.PageError = 1;
                pageinfo.MsgboxText = "修改失败！";
                pageinfo.MsgboxURL = "" + config.WebURL + "user/edituserpassword." + config.Suffix + "";
                return;
            }
            // The stored value and the fresh hash are compared as strings with exact,
            // case-sensitive equality.
            if (usInfo.U_PassWord.ToString().Equals(old))
            {
                string u_name = usInfo.U_Name;
                string pwd1 = XYRequest.GetFormString("pwd");
                string password1 = SecurityUtil.MD5(pwd1, Security.Instance.Md5value);
                int ret = 0;
                ret = userReg.UpdatePassWord(userinfo.userid, password1);
                if (ret >= 0)
                {
                    //修改密码后修改cookie，保证30天不退出情况下帐户正常
                    Utils.WriteCookie("PassWord", password1);

                    // The plugin receives the user name with the plain old and new passwords, not
                    // their hashes.
                    if (DRALEVIA.Plugin.DZ.Config.Instance.IsEnabled)
                    {
                        Command.ModifyPwd(u_name, pwd, pwd1);
                    }

                    // PageError is set on success as well; here it carries the success text and
                    // the redirect to the user index page.
                    pageinfo.PageError = 1;
                    pageinfo.MsgboxText = "修改成功！\n 系统会在5秒后自动跳转到指定页面！";
                    pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "user/index." + config.Suffix + "\"> ";
                    pageinfo.MsgboxURL = "" + config.WebURL + "user/index." + config.Suffix + "";
                }
                else
                {
                    pageinfo.PageError = 1;
                    pageinfo.MsgboxText = "修改失败！";
                    pageinfo.MsgboxURL = "" + config.WebURL + "user/edituserpassword." + config.Suffix + "";
                }
                
            }
            else
            {
                // A wrong old password leaves the stored password and the cookie unchanged.
                pageinfo.PageError = 1;
                pageinfo.MsgboxText = "原密码不正确！";
                pageinfo.MsgboxURL = "" + config.WebURL + "user/edituserpassword." + config.Suffix + "";
            }
        }
    }
}
