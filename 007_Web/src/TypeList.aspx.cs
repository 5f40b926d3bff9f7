/*
 * Lists the categories stored in i_InviteBusinessType one level at a time with paging, and lets
 * the admin add, go back up, or delete selected categories. BindData shows the top-level
 * categories unless IT_ParentID is in the query; in that case it shows that parent's children and
 * switches the buttons into child-view mode. The pager control's PageChanged event calls BindData
 * again for the new page. lnkDel_Click collects the keys of the checked rows, refuses when any of
 * them still has child categories, and otherwise deletes them and reloads the same level.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DRALEVIA.Web.BasePage;
using DRALEVIA.Model;
using DRALEVIA.Business;
using DRALEVIA.Core;
using DRALEVIA.Configuration;
public partial class xymanage_InviteBusinessman_TypeList : ManagePage
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.Button lnkAdd;
    protected System.Web.UI.HtmlControls.HtmlGenericControl caption;
    protected System.Web.UI.WebControls.GridView gvlist;
    protected System.Web.UI.WebControls.Label lblMessage;
    protected System.Web.UI.HtmlControls.HtmlInputCheckBox chkAll;
    protected System.Web.UI.WebControls.Button lnkDel;
    protected System.Web.UI.WebControls.Button lnkA;
    /// <summary>
    /// Pager user control; its PageSize, CurPage and RecTotal drive the counting and page queries
    /// in BindData.
    /// </summary>
    protected xymanage_UserControl_page page1;

    protected void Page_Load(object sender, EventArgs e)
    {
        CheckUserState("i_InviteBusinessType");
        if (!IsPostBack)
        {
            lnkDel.Attributes.Add("onclick", "javascript:return del();");
            // The page size must be set before the first BindData call, which reads it for the
            // page query.
            page1.PageSize = 10;
            BindData();
        }
    }
    protected void BindData()
    {
        DRALEVIA.Business.InviteBusinessType iType = new DRALEVIA.Business.InviteBusinessType();
        string str_where = " where IT_ParentID = 0 ";
        DRALEVIA.Model.InviteBusinessTypeInfo ti;
        if (Request.QueryString["IT_ParentID"] != null)
        {
            str_where = " where IT_ParentID=" + long.Parse(Request.QueryString["IT_ParentID"].ToString());
            ti = iType.GetItem(long.Parse(Request.QueryString["IT_ParentID"].ToString()));
            if (ti.IT_BID == 0)
            {
                // When the viewed parent has IT_BID 0, its id is stored in the session as IT_BID.
                Session["IT_BID"] = Request.QueryString["IT_ParentID"].ToString();
            }
            caption.InnerText = ti.IT_Name+"招商代理类别列表";
            // In child view the add button becomes a back button, and lnkA becomes the way to add
            // a child.
            lnkAdd.Text = "返回";
            lnkA.Visible = true;
        }
        // The total row count under the same filter is handed to the pager before the current page
        // is fetched.
        page1.RecTotal = Function.GetRows("i_InviteBusinessType", "IT_ID", str_where);
        DataTable dt = Function.GetPages(page1.PageSize, page1.CurPage, str_where, " order by IT_ID desc", " i_InviteBusinessType ", " * ", " IT_ID ");
        if (dt.Rows.Count > 0)
        {
            gvlist.DataSource = dt;
            gvlist.DataBind();
        }
        else
        {
            lblMessage.Text = "没有相关信息";
            // With no rows, a single blank row is bound so the grid still renders its header; that
            // row's cells are then replaced by one empty cell.
            dt.Rows.Add(dt.NewRow());
            gvlist.DataSource = dt;
            gvlist.DataBind();
            gvlist.Rows[0].Cells.Clear();
            gvlist.Rows[0].Cells.Add(new TableCell());          
        }      
    }
    protected void gvlist_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // GridView renders an empty bound value as "&nbsp;", so an empty fifth cell gets a
            // default label.
            if (e.Row.Cells[4].Text == "&nbsp;")
            {
                e.Row.Cells[4].Text = "招商代理信息";
            }
        }
    }
    protected void lnkA_Click(object sender, EventArgs e)
    {
        // Opens the info page with the current parent as IT_ID and Type=0, which adds a category
        // under this parent.
        ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>window.location.href=(\"InviteBusinessTyepInfo.aspx?IT_ID=" + long.Parse(Request.QueryString["IT_ParentID"].ToString()) + "&Type=0\");</script>");
    }
    protected void lnkAdd_Click(object sender, EventArgs e)
    {
        // In child view this button is the back link; at top level it opens the info page to add a
        // top-level category.
        if (Request.QueryString["IT_ParentID"] != null)
        {
            ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>window.location.href=(\"InviteBusinessTypeList.aspx?IT_ID=" + long.Parse(Request.QueryString["IT_ParentID"].ToString()) + "\");</script>");
        }
        else
        {
            Response.Redirect("InviteBusinessTyepInfo.aspx");
        }
    }
    protected void lnkDel_Click(object sender, EventArgs e)
    {
        DRALEVIA.Business.InviteBusinessType iType = new DRALEVIA.Business.InviteBusinessType();
        string id = "";
        foreach (GridViewRow Trow in gvlist.Rows)
        {
            if (((CheckBox)Trow.FindControl("chkExport")).Checked)
            {
                // Keys are gathered as a comma list with a leading comma; for example, checked
                // rows with keys 5 and 7 give ",5,7".
                id += "," + gvlist.DataKeys[Trow.DataItemIndex].Value.ToString();
            }
        }
        if (id.Equals(""))
        {
            ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"请至少选择一条信息进行删除操作.\");</script>");
            return;
        }
        else
        {
            // Strips the leading comma, turning ",5,7" into "5,7".
            if (id.IndexOf(",") == 0)
            {
                id = id.Substring(1);
            }
            // A positive count means at least one selected category still has children, so nothing
            // is deleted.
            int mun = iType.IsHaveSonType(id);
            if (mun <= 0)
            {
                // The current parent is kept so the user returns to the same level after deleting.
                string condition = XYRequest.GetQueryString("IT_ParentID");
                string returnpage = "InviteBusinessTypeList.aspx";
                int num = iType.Delete(id);
                if (num >= 0)
                {
                    if (condition != "")
                    {
                        Response.Redirect(returnpage + "?IT_ParentID=" + condition);
                    }
                    else
                    {
                        Response.Redirect(returnpage);
                    }
                }
                else
                {
                    if (condition != "")
                    {
                        // The parent value is URL-encoded before it is placed in the redirect
                        // address.
                        ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"删除招商代理类别信息失败,可重新操作\",\"InviteBusinessTypeList.aspx?IT_ParentID=" + HttpUtility.UrlEncode(condition) + "\");</script>");
                    }
                    else
                    {
                        ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"删除招商代理类别信息失败,可重新操作.\",\"InviteBusinessTypeList.aspx\");</script>");
                    }
                }
            }
            else
            {
                string condition = XYRequest.GetQueryString("IT_ParentID");
                if (condition != "")
                {
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"你选择的类别下还有子类别,请先删除子类别.\",\"InviteBusinessTypeList.aspx?IT_ParentID=" + HttpUtility.UrlEncode(condition) + "\");</script>");
                }
                else
                {
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"你选择的类别下还有子类别,请先删除子类别.\",\"InviteBusinessTypeList.aspx\");</script>");
                }
            }
        }
    }
    #region web 窗体设计器生成的代码
    /// <summary>
    /// InitializeComponent runs before base.OnInit, so the Load and pager PageChanged handlers are
    /// attached before those events fire.
    /// </summary>
    override protected void OnInit(EventArgs e)
    {
        //
        // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
        //
        InitializeComponent();
        base.OnInit(e);
    }

    /// <summary>
    /// 设计器支持所需的方法 - 不要使用代码编辑器修改此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
        this.Load += new System.EventHandler(this.Page_Load);
        this.page1.PageChanged += new xymanage_UserControl_page.EventHandler(this.Page1_PageChanged);

    }
    /// <summary>
    /// Page_Load binds only on the first request, so a page change must rebind here using the
    /// pager's new CurPage.
    /// </summary>
    private void Page1_PageChanged(object sender, EventArgs e)
    {
        this.BindData();
    }
    #endregion
}
