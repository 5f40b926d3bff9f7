/*
 * Login page code-behind: after the base page loads, a visitor who already has non-empty UserId
 * and UserType cookies is sent to that user type's index page instead of seeing the form.
 */
using System;
using DRALEVIA.Core;
using DRALEVIA.Business;
using DRALEVIA.Model;
using DRALEVIA.Configuration;
using System.Web;
using DRALEVIA.Plugin.DZ;
using DRALEVIA.Plugin;


namespace DRALEVIA.Page
{
    /// <summary>
    /// 登录
    /// </summary>
    public partial class login : ForeBasePage
    {
        /// <summary>
        /// 页面初始化事件
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            //基类OnLoad
            base.OnLoad(e);

            if (Utils.GetCookie("UserId").ToString() != "" && Utils.GetCookie("UserType").ToString() != "")
            {
                // The target path uses the cookie value as the folder, e.g. UserType "person"
                // gives WebURL + "person/index." + Suffix.
                System.Web.HttpContext.Current.Response.Redirect(config.WebURL + Utils.GetCookie("UserType").ToString() + "/index." + config.Suffix);
            }
        }
    }
}
