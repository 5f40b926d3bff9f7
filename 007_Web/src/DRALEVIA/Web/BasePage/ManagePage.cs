/*
 * Base class for admin pages. CheckUserState redirects to the admin login, carrying the current
 * URL, when the session has no UM_ID. The overload with a popedom then asks Role whether that
 * admin holds the permission and, if not, ends the response with 403. The Alert methods register a
 * script calling alertmsg, which the rendered page has to provide. webInfo and moduleConfig give
 * subclasses the shared configuration instances.
 */
using System;
using System.Web;
using DRALEVIA.Business;
using DRALEVIA.Configuration;

namespace DRALEVIA.Web.BasePage
{
    /// <summary>
    /// 后台页面基类：Page_Load 先调用 CheckUserState 检查管理员登录（Session["UM_ID"]）与权限
    /// </summary>
    public class ManagePage : System.Web.UI.Page
    {
        /// <summary>后台登录页</summary>
        public const string LOGIN_URL = "/xymanage/login.aspx";
        protected const string COMMEND_TOOLTIP = "已推荐";
        protected const string UNCOMMEND_TOOLTIP = "未推荐";
        protected const string UNCHECK_TOOLTIP = "未审核";

        /// <summary>返回地址</summary>
        protected string backURL = "";
        protected WebInfo webInfo = WebInfo.Instance;
        protected Module moduleConfig = Module.Instance;

        /// <summary>
        /// 未登录时转到后台登录页
        /// </summary>
        protected void CheckUserState()
        {
            if (Session["UM_ID"] == null)
                Response.Redirect(LOGIN_URL + "?surl=" + HttpUtility.UrlEncode(Request.RawUrl));
        }

        /// <summary>
        /// 未登录时转到后台登录页；管理员的角色没有权限 popedom 时拒绝访问
        /// </summary>
        protected void CheckUserState(string popedom)
        {
            CheckUserState();
            // The session's UM_ID is converted to an int admin id before the permission lookup.
            if (!new Role().HasPopedom(Convert.ToInt32(Session["UM_ID"]), popedom))
            {
                Response.StatusCode = 403;
                // popedom is HTML-encoded before it is written into the refusal message.
                Response.Write("<p>您没有此项管理权限（" + HttpUtility.HtmlEncode(popedom) + "）。<a href=\"/xymanage/index.aspx\">返回</a></p>");
                // End stops the page, so none of the page's own code runs after a refusal.
                Response.End();
            }
        }

        /// <summary>
        /// 弹出提示
        /// </summary>
        protected void Alert(string msg)
        {
            // Both overloads register under the same type and key "alert". Only the first
            // registration in a request is rendered, and later ones are ignored.
            ClientScript.RegisterClientScriptBlock(GetType(), "alert", "<script>alertmsg(\"" + HttpUtility.JavaScriptStringEncode(msg) + "\");</script>");
        }

        /// <summary>
        /// 弹出提示后转到 url
        /// </summary>
        protected void Alert(string msg, string url)
        {
            // The message and the URL are both JavaScript-string-encoded, so quotes or line breaks
            // cannot end the script literals.
            ClientScript.RegisterClientScriptBlock(GetType(), "alert", "<script>alertmsg(\"" + HttpUtility.JavaScriptStringEncode(msg) + "\",\"" + HttpUtility.JavaScriptStringEncode(url) + "\");</script>");
        }

        /// <summary>
        /// 重新打开当前页
        /// </summary>
        protected void Reload()
        {
            // Redirects to the same raw URL, so the browser loads the page again with a GET.
            Response.Redirect(Request.RawUrl);
        }
    }
}
