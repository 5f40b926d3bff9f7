/*
 * Handles admin sign-in. A logout query value removes the session id, and a non-POST request just
 * shows the form. A POST checks the credentials through Admin.Login, stores the id, writes a log
 * entry and redirects.
 */
using System;
using DRALEVIA.Business;
using DRALEVIA.Core;
using DRALEVIA.Model;

/// <summary>
/// 后台登录（xymanage/login.aspx）：表单 username、password 与管理员相符时记下 Session["UM_ID"]、写入操作日志，
/// 转到 surl（后台页面）或后台首页；?action=logout 退出
/// </summary>
public class xymanage_login : DRALEVIA.Web.BasePage.ManagePage
{
    /// <summary>登录失败的提示</summary>
    protected string message = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        // Logout is handled before the POST check, so a posted login carrying action=logout first
        // clears the session and then sets it again.
        if (XYRequest.GetQueryString("action") == "logout")
            Session.Remove("UM_ID");
        if (!XYRequest.IsPost())
            return;
        string name = XYRequest.GetFormString("username");
        int id = new Admin().Login(name, XYRequest.GetFormString("password"));
        // Login returns a positive admin id on success. Zero or less sets the error message and
        // skips both the session and the log.
        if (id <= 0)
        {
            message = "用户名或密码错误！";
            return;
        }
        Session["UM_ID"] = id;
        LogInfo log = new LogInfo();
        log.L_Title = "管理员登录";
        log.L_Content = name + " 登录后台";
        log.L_MF = "后台登录";
        log.UM_ID = id;
        new Log().Insert(log);
        string surl = XYRequest.GetQueryString("surl");
        // Only targets that start with /xymanage/ are followed; any other surl goes to the admin
        // index.
        Response.Redirect(surl.StartsWith("/xymanage/") ? surl : "/xymanage/index.aspx");
    }
}
