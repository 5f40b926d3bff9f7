/*
 * Shared base for category list pages. Subclasses supply the table, the column prefix and the
 * business calls, and this class builds every query from them: for example, prefix MT gives
 * MT_ParentID, MT_ID and MT_BID. Page_Load reads the parent id, captions the page with the
 * parent's name and binds one page of children, and the pager rebinds on each page change.
 * Deletion collects the checked rows' keys and refuses if any of them still has children.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using DRALEVIA.Core;

/// <summary>
/// 类别列表页的共同部分（加工类别、服务类别）：?{前缀}_ParentID= 列出下级类别，删除选中的类别（有下级类别时不删）；
/// 编辑页添加、修改后回到本页
/// </summary>
public abstract class xymanage_TypeListPage : DRALEVIA.Web.BasePage.ManagePage
{
    protected System.Web.UI.HtmlControls.HtmlGenericControl caption;
    protected GridView gvlist;
    protected Label lblMessage;
    protected xymanage_UserControl_page page1;
    /// <summary>
    /// The parent id from the query string. A value of 0 lists the rows whose parent column is 0.
    /// </summary>
    protected long parentId;

    /// <summary>类别表（同时是权限代码），如 i_MachiningType</summary>
    protected abstract string Table { get; }

    /// <summary>列前缀，如 MT</summary>
    protected abstract string Prefix { get; }

    /// <summary>类别名称，类别不存在时为 null；isTop 为该类别是否顶级类别（{前缀}_BID 为 0）</summary>
    protected abstract string GetName(long id, out bool isTop);

    protected abstract int IsHaveSonType(string ids);

    protected abstract int Delete(string ids);

    protected override void OnInit(EventArgs e)
    {
        page1.PageChanged += delegate { BindData(); };
        base.OnInit(e);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        CheckUserState(Table);
        // This is read on every request, postbacks included, because BindData on a page change
        // needs the same parent filter.
        parentId = XYRequest.GetQueryInt64(Prefix + "_ParentID");
        if (parentId > 0 && !IsPostBack)
        {
            bool isTop;
            string name = GetName(parentId, out isTop);
            // Only a parent that exists and is top level is stored under {prefix}_BID in Session,
            // for example MT_BID, as its id in text form.
            if (name != null && isTop)
                Session[Prefix + "_BID"] = parentId.ToString();
            // An unknown parent still gets a caption, with an empty name in front.
            caption.InnerText = (name ?? "") + "的下级类别";
        }
        if (!IsPostBack)
            BindData();
    }

    protected void BindData()
    {
        // For example, prefix MT and parent 5 give " where MT_ParentID=5". The same clause drives
        // both the count and the page query, so the two agree.
        string where = " where " + Prefix + "_ParentID=" + parentId;
        page1.RecTotal = Function.GetRows(Table, Prefix + "_ID", where);
        DataTable dt = Function.GetPages(page1.PageSize, page1.CurPage, where, " order by " + Prefix + "_ID desc", Table, "*", Prefix + "_ID");
        // An empty page shows the no-information message instead of a blank grid.
        lblMessage.Text = dt.Rows.Count > 0 ? "" : "没有相关信息";
        gvlist.DataSource = dt;
        gvlist.DataBind();
    }

    protected void lnkDel_Click(object sender, EventArgs e)
    {
        string ids = "";
        // chkExport is the checkbox in each row, and the key comes from DataKeys at that row's
        // index. If rows with keys 3 and 7 are checked, ids becomes ",3,7", and Substring(1)
        // passes "3,7".
        foreach (GridViewRow row in gvlist.Rows)
            if (((CheckBox)row.FindControl("chkExport")).Checked)
                ids += "," + gvlist.DataKeys[row.RowIndex].Value;
        // The child check runs before deletion, so a category with children is never removed. A
        // negative result from Delete is reported as failure; any other result reloads the page.
        if (ids == "")
            Alert("请至少选择一条信息进行删除操作.");
        else if (IsHaveSonType(ids.Substring(1)) > 0)
            Alert("你选择的类别下还有子类别,请先删除子类别.", Request.RawUrl);
        else if (Delete(ids.Substring(1)) < 0)
            Alert("删除类别信息失败,可重新操作.", Request.RawUrl);
        else
            Reload();
    }
}
