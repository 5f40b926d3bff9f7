/*
 * Base for member-center pages. After the base OnLoad has run, a visitor without userinfo is
 * redirected to the login page, with the current raw URL as surl so that login can return there.
 */
using System;
using System.Web;
using DRALEVIA.Business;

namespace DRALEVIA.Page
{
    /// <summary>
    /// 会员中心页面基类（UserBasePage、PersonBasePage）：未登录的访客转到登录页，登录后回到本页
    /// </summary>
    public class UserCenter : ForeBasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (userinfo == null)
                Response.Redirect(config.WebURL + "login." + config.Suffix + "?surl=" + HttpUtility.UrlEncode(Request.RawUrl));
        }

        /// <summary>
        /// 会员资料修改后重新读取 userinfo
        /// </summary>
        protected void UpdateSessionUserInfo()
        {
            // Re-reads the member from CheckUser.UserInfo so that later code on this page sees the
            // changed data.
            userinfo = CheckUser.UserInfo;
        }
    }
}
