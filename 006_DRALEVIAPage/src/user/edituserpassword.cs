/*
 * Changes the signed-in user's password on POST; a GET only sets the title and the load script.
 * ModifyPassword hashes the posted old password with MD5 and Security.Instance.Md5value and
 * compares it with the stored hash. On a match it stores the hash of the new password and rewrites
 * the PassWord cookie. If the DZ plugin is enabled, it also passes the plain old and new passwords
 * to Command.ModifyPwd. Every outcome sets PageError to 1 with a message text and a target URL.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DRALEVIA.Business;
using DRALEVIA.Core;
using DRALEVIA.Plugin.DZ;
using DRALEVIA.Model;
using DRALEVIA.Configuration;
namespace DRALEVIA.Page.user
{
    /// <summary>
    /// 密码修改
    /// </summary>
    public class edituserpassword : UserBasePage
    {

        #region override=========================
        public DataTable dt;
        DRALEVIA.Business.UserInfo ui = new DRALEVIA.Business.UserInfo();
        public string ui_name = "";
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = "修改密码";
            pageinfo.OnLoadEvents = "basicinfo();";
            if (!XYRequest.IsPost())
            {
                return;
            }
            ModifyPassword(userinfo.userid);
        }
        #endregion

        /// <summary>
        /// 修改密码
        /// </summary>
        /// <param name="U_ID"></param>
        private void ModifyPassword(long U_ID)
        {
            UserReg reg = new UserReg();
            long uid = this.userinfo.userid;
            string oldpwd = XYRequest.GetFormString("oldpad");
            // The old and the new password go through the same MD5 call with the same Md5value, so
            // the computed hash can be compared with the stored one.
            string OldPasswordTemp = SecurityUtil.MD5(oldpwd, Security.Instance.Md5value);
            //从数据库中取得用户的信息，比较原密码与数据库中的密码是否一致
            UserRegInfo ud = reg.GetItem(uid);
            // A missing user record ends with the same failure message as a failed update.
            if (ud == null)
            {
                pageinfo.PageError = 1;
                pageinfo.MsgboxText = "修改失败！";
                pageinfo.MsgboxURL = config.WebURL + "user/edituserpassword." + config.Suffix;
                return;
            }
            // Hashes are compared as exact strings, so the stored Password must be in the same
            // format SecurityUtil.MD5 returns.
            if (ud.Password.ToString().Equals(OldPasswordTemp))
            {
                string userName = ud.LoginName;
                string pwd = XYRequest.GetFormString("pwd");
                string newpwd = SecurityUtil.MD5(pwd, Security.Instance.Md5value);
                int res = 0;

                res = reg.UpdatePassWord(this.userinfo.userid, newpwd);

                // UpdatePassWord returning zero or more is treated as success.
                if (res >= 0)
                {                    
                    // The cookie is rewritten with the new hash so that it matches the stored
                    // password after the change.
                    DRALEVIA.Core.Utils.WriteCookie("PassWord", newpwd);                    
                    //同步修改论坛密码
                    if (DRALEVIA.Plugin.DZ.Config.Instance.IsEnabled)
                    {
                        // The forum sync receives oldpwd and pwd exactly as posted, not their
                        // hashes.
                        Command.ModifyPwd(userName, oldpwd, pwd);
                    }
                    pageinfo.PageError = 1;
                    pageinfo.MsgboxText = "修改成功！\n 系统会在5秒后自动跳转到指定页面！";
                    // Adds a meta refresh that sends the browser to user/index after 2 seconds;
                    // the message box URL points to the same page.
                    pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "user/index." + config.Suffix + "\"> ";
                    pageinfo.MsgboxURL = config.WebURL + "user/index." + config.Suffix;
                }
                else
                {
                    pageinfo.PageError = 1;
                    pageinfo.MsgboxText = "修改失败！";
                    pageinfo.MsgboxURL = config.WebURL + "user/edituserpassword." + config.Suffix;
                }
            }
            else
            {
                // A wrong old password changes nothing and sends the user back to this form.
                pageinfo.PageError = 1;
                pageinfo.MsgboxText = "原密码不正确！";
                pageinfo.MsgboxURL = config.WebURL + "user/edituserpassword." + config.Suffix;
            }

        }
    }
}
