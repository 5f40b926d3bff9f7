/*
 * Pager state is kept in ViewState so it survives postbacks. The host page sets PageSize and
 * RecTotal, reads CurPage to fetch its rows, and handles PageChanged to rebind after Go moves the
 * page.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

/// <summary>
/// 后台列表的分页控件（xymanage/UserControl/page.ascx）：页面设 PageSize、RecTotal，按 CurPage 取数据，
/// 翻页时在 PageChanged 中重新绑定
/// </summary>
public class xymanage_UserControl_page : UserControl
{
    public delegate void EventHandler(object sender, EventArgs e);

    /// <summary>翻页后触发</summary>
    public event EventHandler PageChanged;

    /// <summary>每页条数</summary>
    public int PageSize
    {
        // Defaults to 10 when never set.
        get { return ViewState["PageSize"] == null ? 10 : (int)ViewState["PageSize"]; }
        set { ViewState["PageSize"] = value; }
    }

    /// <summary>当前页，从 1 起</summary>
    public int CurPage
    {
        get { return ViewState["CurPage"] == null ? 1 : (int)ViewState["CurPage"]; }
        // Clamped so the current page is never below 1.
        set { ViewState["CurPage"] = Math.Max(1, value); }
    }

    /// <summary>总条数</summary>
    public int RecTotal
    {
        get { return ViewState["RecTotal"] == null ? 0 : (int)ViewState["RecTotal"]; }
        set { ViewState["RecTotal"] = value; }
    }

    /// <summary>总页数</summary>
    public int PageCount
    {
        // Ceiling division with at least one page. For example, 25 rows at 10 per page give
        // (25+9)/10 = 3 pages, and 0 rows give 1 page.
        get { return PageSize > 0 ? Math.Max(1, (RecTotal + PageSize - 1) / PageSize) : 1; }
    }

    /// <summary>
    /// 首页、上一页、下一页、尾页（CommandArgument 为 first、prev、next、last）
    /// </summary>
    protected void Go(object sender, CommandEventArgs e)
    {
        switch ((string)e.CommandArgument)
        {
            case "first": CurPage = 1; break;
            // Going back from page 1 stays at 1 because the CurPage setter clamps the value.
            case "prev": CurPage = CurPage - 1; break;
            // Next is capped at PageCount, so it never moves past the last page.
            case "next": CurPage = Math.Min(PageCount, CurPage + 1); break;
            // Any argument other than first, prev or next, including last, jumps to the final
            // page.
            default: CurPage = PageCount; break;
        }
        // The event is raised even when the page did not change, for example on next from the last
        // page.
        if (PageChanged != null)
            PageChanged(this, EventArgs.Empty);
    }
}
