/*
 * Admin home page whose only work on each load is the base page's login check.
 */
using System;

/// <summary>
/// 后台首页（xymanage/index.aspx）：登录后链接各管理页面
/// </summary>
public class xymanage_index : DRALEVIA.Web.BasePage.ManagePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        CheckUserState();
    }
}
