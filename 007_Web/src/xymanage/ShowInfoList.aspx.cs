/*
 * Lists exhibition records from the XYV_ShowInfo view one page at a time, newest id first.
 * GetState turns each row's audit value into display text.
 */
using System;
using System.Web.UI.WebControls;
using DRALEVIA.Core;

/// <summary>
/// 展会信息列表（xymanage/ShowInfoManage/ShowInfoList.aspx）：审核状态与审核页 ShowInfoShow.aspx 的链接；
/// 审核页处理后回到本页
/// </summary>
public class xymanage_ShowInfoManage_ShowInfoList : DRALEVIA.Web.BasePage.ManagePage
{
    protected GridView gvlist;
    protected xymanage_UserControl_page page1;

    protected override void OnInit(EventArgs e)
    {
        // The grid is rebound on every page change so it stays in step with the pager's CurPage.
        // Subscribing in OnInit means the handler is in place before postback events fire.
        page1.PageChanged += delegate { BindData(); };
        base.OnInit(e);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        CheckUserState("i_ShowInfo");
        if (!IsPostBack)
            BindData();
    }

    protected void BindData()
    {
        // The total is set before the fetch so the pager's PageCount matches the rows. The empty
        // filter selects every row.
        page1.RecTotal = Function.GetRows("XYV_ShowInfo", "SHI_ID", "");
        gvlist.DataSource = Function.GetPages(page1.PageSize, page1.CurPage, "", " order by SHI_ID desc", "XYV_ShowInfo", "SHI_ID, SHI_Title, UI_Name, A_IsAudited", "SHI_ID");
        gvlist.DataBind();
    }

    /// <summary>
    /// 审核状态的文字
    /// </summary>
    protected string GetState(object audited)
    {
        // A null A_IsAudited means not yet audited and shows the base page's UNCHECK_TOOLTIP text.
        // Otherwise true or false picks the passed or failed text.
        return audited == DBNull.Value ? UNCHECK_TOOLTIP : ((bool)audited ? "审核通过" : "审核未通过");
    }
}
