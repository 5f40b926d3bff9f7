/*
 * Shows entries from the XYV_Log view, 50 per page and newest first, with an optional filter on
 * title, user name or module. Checked entries can be deleted, or the whole log can be cleared.
 * Every rebind, whether from the first load, the pager, the search button or a deletion, goes
 * through gvDataBind, which rebuilds the filter from the text boxes each time.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DRALEVIA.Business;
using DRALEVIA.Configuration;
using DRALEVIA.Model;
using DRALEVIA.Web.BasePage;
using Function = DRALEVIA.Core.Function;

public partial class xymanage_LogManage_LogList : ManagePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
            // Access check for the b_log right; it runs on every request.
            CheckUserState("b_log");
        if (!this.Page.IsPostBack)
        {
            this.Button1.Attributes.Add("onclick", "javascript:return del();");
            // Unlike the other lists, this page size is fixed at 50 rather than read from system
            // settings.
            this.Page1.PageSize = 50;
            gvDataBind();
        }
    }


    private void gvDataBind()
    {
        string strWhere = " where 1=1 ";
        string orderFild = "order by L_addtime desc  ";
        this.lblMessage.Text = "";
        string TableName = "XYV_Log";
        // Only the first non-empty box is applied, in the order title, user name, module. If both
        // title and user name are filled, only the title filter is used. Single quotes are doubled
        // so that the text stays inside the SQL literal.
        if (this.txtname.Text != "")
        {
            strWhere = strWhere + "  and L_Title like '%" + this.txtname.Text.Replace("'", "''") + "%'";
        }
        else if (this.TextBox1.Text != "")
        {
            strWhere = strWhere + "  and UM_Name like '%" + this.TextBox1.Text.Replace("'", "''") + "%'";
        }
        else if (this.TextBox2.Text != "")
        {
            strWhere = strWhere + " and L_MF like '%" + TextBox2.Text.Replace("'", "''") + "%'";
        }
        this.Page1.RecTotal = Function.GetRows(TableName, "L_ID", strWhere);
        // All columns of the view are fetched for the current page, ordered by L_addtime
        // descending.
        DataTable ds = Function.GetPages(Page1.PageSize, this.Page1.CurPage, strWhere, orderFild, TableName, " * ", "L_ID");
        if (ds.Rows.Count > 0)
        {
            gvlist.DataSource = ds;
            gvlist.DataBind();
        }
        else
        {
            this.lblMessage.Text = "没有相关信息";
            this.gvlist.DataBind();
        }
    }
    private void Page1_PageChanged(object sender, System.EventArgs e)
    {
        gvDataBind();
    }
    #region Web 窗体设计器生成的代码
    override protected void OnInit(EventArgs e)
    {
        InitializeComponent();
        base.OnInit(e);
    }

    private void InitializeComponent()
    {
        this.Load += new System.EventHandler(this.Page_Load);
        Page1.PageChanged += new xymanage_UserControl_page.EventHandler(this.Page1_PageChanged);
    }
    #endregion

    /// <summary>
    /// Search rebinds using the current filter boxes.
    /// </summary>
    protected void Button4_Click(object sender, EventArgs e)
    {
        this.gvDataBind();
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        string id = "";
        foreach (GridViewRow gr in gvlist.Rows)
        {
            if (((CheckBox)gr.FindControl("chkExport")).Checked)
            {
                id = id + "," + gvlist.DataKeys[gr.DataItemIndex].Value.ToString();
            }
        }
        // A leading comma exists only if at least one box is checked, so an empty selection sends
        // no delete.
        if (id.IndexOf(",") == 0)
        {
            id = id.Substring(1);
            int result = 0;
            Log log = new Log();
            result = log.Delete(id);
            if (result >= 0)
            {
                string url = "LogList.aspx";
                ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"删除成功！\",\"" + url + "\")</script>");
                // The grid is rebound at once, as well as by the alert's redirect.
                this.gvDataBind();
            }
            else
            {
                string url = "LogList.aspx";
                ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"删除失败！\",\"" + url + "\")</script>");
            }
        }
    }

    protected void btnDelAll_Click(object sender, EventArgs e)
    {
        // DeleteAll returns the number of rows removed. A result of 0, as with an empty log, is
        // shown as a failure. The "?" target reloads this page with an empty query string.
        int i = new Log().DeleteAll();
        if (i>0)
        {
            ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"删除成功！共删除" + i.ToString() + "条记录！\",\"?\")</script>");
        }
        else {
            ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"删除失败！\",\"?\")</script>");
        }
    }
}
