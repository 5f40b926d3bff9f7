/*
 * Handles the login form once the page's load stages are done. surl is read on every request so
 * the form can carry it. A GET only shows the form. A failed post shows a message box that links
 * back to login with the same surl. A successful post redirects the member.
 */
using System;
using System.Web;
using DRALEVIA.Business;
using DRALEVIA.Core;
using DRALEVIA.Model;

namespace DRALEVIA.Page
{
    /// <summary>
    /// 登录：提交的用户名（username）与密码（userpwd）相符时记下登录（Cookie），
    /// 转到 surl（本站地址）或会员自己的会员中心
    /// </summary>
    public partial class login
    {
        /// <summary>登录后返回的地址</summary>
        protected string surl = "";

        protected override void OnLoadComplete(EventArgs e)
        {
            base.OnLoadComplete(e);
            surl = XYRequest.GetString("surl");
            if (!pageinfo.IsPost)
                return;
            // The user name is trimmed and the password is passed as typed.
            UserRegInfo info = new UserReg().Login(XYRequest.GetFormString("username").Trim(), XYRequest.GetFormString("userpwd"), false);
            if (info == null)
            {
                GotoMsgBoxPage("用户名或密码错误！", 3, config.WebURL + "login." + config.Suffix + "?surl=" + HttpUtility.UrlEncode(surl));
                return;
            }
            // surl counts as local when it is a site path such as "/user/a" but not a
            // protocol-relative "//host" address, or when it starts with WebURL. Anything else is
            // ignored: with an empty surl and Type true, the member goes to WebURL + "user/index."
            // + Suffix.
            bool local = (surl.StartsWith("/") && !surl.StartsWith("//")) || surl.StartsWith(config.WebURL, StringComparison.OrdinalIgnoreCase);
            Response.Redirect(local ? surl : config.WebURL + (info.Type ? "user" : "person") + "/index." + config.Suffix);
        }
    }
}
