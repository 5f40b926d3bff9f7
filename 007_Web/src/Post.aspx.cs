/*
 * Manages the post records of table b_Post: it lists them a page at a time in gvList, adds one
 * from txtName, loads a clicked row into Textbox1 for editing, and deletes the ticked rows.
 * Page_Load checks access on every request. On first load only, it attaches client scripts to the
 * three buttons and binds the grid, and pager events rebind it later. Editing spans two postbacks:
 * gvList_RowCommand parks the row's P_ID in hidPT_ID and its parent in va, and Button2_Click reads
 * them back. Successful writes redirect to Post.aspx so the list reloads, while failures register
 * an alertmsg script that shows a message and returns to the page.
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

public partial class xymanage_basic_Post : ManagePage
{
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected System.Web.UI.HtmlControls.HtmlForm Form1;
    protected System.Web.UI.HtmlControls.HtmlGenericControl msgtitle;
    protected System.Web.UI.WebControls.TextBox txtName;
    protected System.Web.UI.HtmlControls.HtmlInputHidden hidPT_ID;
    protected System.Web.UI.HtmlControls.HtmlInputSubmit btnOk;
    protected System.Web.UI.HtmlControls.HtmlGenericControl Caption1;
    protected System.Web.UI.WebControls.TextBox Textbox1;
    protected System.Web.UI.HtmlControls.HtmlInputHidden key;
    protected System.Web.UI.HtmlControls.HtmlInputHidden va;
    protected System.Web.UI.WebControls.Button Button2;
    protected System.Web.UI.WebControls.GridView gvList;
    protected System.Web.UI.WebControls.Label lblMessage;
    protected System.Web.UI.HtmlControls.HtmlInputCheckBox chkAll;
    protected System.Web.UI.WebControls.Button btndelete;
    protected xymanage_UserControl_page Page1;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs before the IsPostBack test, so the b_Post access check covers postbacks as well as
        // the first request.
        CheckUserState("b_Post");
        if (!IsPostBack)
        {
            // Set only on first load; gvDataBind passes PageSize and CurPage to GetPages to choose
            // the rows shown.
            Page1.PageSize = 10;
            // The onclick returns the client function's result, so a false from postadd, postedit
            // or del cancels the postback.
            btnOk.Attributes.Add("onclick", "javascript:return postadd();");
            Button2.Attributes.Add("onclick", "javascript:return postedit();");
            btndelete.Attributes.Add("onclick", "javascript:return del();");
            gvDataBind();
        }
    }

    #region Web 窗体设计器生成的代码
    /// <summary>
    /// InitializeComponent runs before base.OnInit so the Load and PageChanged handlers are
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
    /// 设计器支持所需的方法 - 不要使用代码编辑器
    /// 修改此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
        this.Load += new System.EventHandler(this.Page_Load);
        this.Page1.PageChanged += new xymanage_UserControl_page.EventHandler(this.Page1_PageChanged);

    }
    #endregion

    /// <summary>
    /// Rebinds so the grid shows the page the pager now points to.
    /// </summary>
    private void Page1_PageChanged(object sender, System.EventArgs e)
    {
        this.gvDataBind();
    }

    private void gvDataBind()
    {
        // The always-true clause makes the count and the page cover every row, newest P_ID first.
        string where = " where 1=1";
        string orderby = " order by P_ID DESC ";

        // The total and the page query use the same where clause, so the pager's record count
        // matches the rows being paged.
        Page1.RecTotal = Function.GetRows("b_Post", "P_ID", where);
        DataTable dt = Function.GetPages(Page1.PageSize, Page1.CurPage, where, orderby, " b_Post ", " * ", " P_ID ");
        // With no rows the grid is still bound, with no source assigned in this method, so it
        // renders empty under the message.
        if (dt.Rows.Count > 0)
        {
            lblMessage.Text = "";
            gvList.DataSource = dt;
            gvList.DataBind();
        }
        else
        {
            lblMessage.Text = "没有相关记录";
            gvList.DataBind();

        }

    }

    protected void btnOk_ServerClick(object sender, EventArgs e)
    {
        // i stays 0, so every post added here gets P_ParentID 0.
        int i = 0;
        // key records the mode: 1 here for add, 2 in gvList_RowCommand for edit.
        key.Value = "1";
        DRALEVIA.Model.PostInfo PostInfo = new DRALEVIA.Model.PostInfo();
        DRALEVIA.Business.Post Post = new DRALEVIA.Business.Post();
        PostInfo.P_Name = txtName.Text.Trim();
        PostInfo.P_ParentID = i;
        int Postid;
        Postid = Post.Insert(PostInfo);
        // Insert result codes: 1 means added, -1 means the record already exists, and any other
        // value is a generic failure.
        if (Postid == 1)
        {
            Response.Redirect("Post.aspx");
        }
        else
        {
            if (Postid == -1)
            {
                string returnPage = "Post.aspx";
                ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"该记录已存在！请重新输入信息！\",\"" + returnPage + "\")</script>");
            }
            else
            {
                string returnPage = "Post.aspx";
                ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"添加失败！\",\"" + returnPage + "\")</script>");

            }
        }
    }
    protected void gvList_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        gvList.PageIndex = e.NewPageIndex;
        gvDataBind();
    }
    protected void gvList_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        DRALEVIA.Business.Post Post = new DRALEVIA.Business.Post();
        // Only the up command is handled. Its CommandArgument is the row index, used to look up
        // that row's P_ID in DataKeys.
        if (e.CommandName == "up")
        {
            key.Value = "2";
            DRALEVIA.Model.PostInfo PostInfo = new DRALEVIA.Model.PostInfo();
            hidPT_ID.Value = gvList.DataKeys[System.Convert.ToInt32(e.CommandArgument)].Value.ToString();
            PostInfo = Post.GetItem(System.Convert.ToInt32(gvList.DataKeys[System.Convert.ToInt32(e.CommandArgument)].Value.ToString()));
            Textbox1.Text = PostInfo.P_Name;
            // The parent id travels in va so Button2_Click can write it back unchanged.
            va.Value = Convert.ToString(PostInfo.P_ParentID);
        }
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        DRALEVIA.Model.PostInfo PostInfo = new DRALEVIA.Model.PostInfo();
        DRALEVIA.Business.Post Post = new DRALEVIA.Business.Post();
        // Both hidden values come from the last up command handled in gvList_RowCommand.
        PostInfo.P_ID = System.Convert.ToInt32(hidPT_ID.Value);
        PostInfo.P_Name = Textbox1.Text;
        PostInfo.P_ParentID = System.Convert.ToInt32(va.Value);
        int Postid = 0;
        Postid = Post.Update(PostInfo);
        // Any non-negative Update result counts as success.
        if (Postid >= 0)
        {
            string returnPage = "Post.aspx";
            Response.Redirect(returnPage);
        }
        else
        {
            string returnPage = "Post.aspx";
            ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"修改失败！\",\"" + returnPage + "\")</script>");
        }
    }
    protected void ddlSelect1_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Paging restarts at the first page whenever this selection changes.
        Page1.CurPage = 1;
        gvDataBind();
    }
    protected void btndelete_Click(object sender, EventArgs e)
    {
        string id = "";
        DRALEVIA.Business.Post Post = new DRALEVIA.Business.Post();
        // Builds a comma-led key list from rows whose chkExport box is ticked; for example, keys
        // 12 and 7 give ",12,7".
        foreach (GridViewRow Trow in gvList.Rows)
        {
            if (((CheckBox)Trow.FindControl("chkExport")).Checked)
            {
                id += "," + gvList.DataKeys[Trow.DataItemIndex].Value.ToString();
            }
        }
        // Drops the leading comma, turning ",12,7" into "12,7". With nothing ticked, id stays
        // empty and is passed to Delete as it is.
        if (id.IndexOf(",") == 0)
        {
            id = id.Substring(1);
        }
        int i =Post.Delete(id);
        // A negative Delete result is a failure; zero or more redirects to reload the list.
        if (i < 0)
        {
            string returnPage = "Post.aspx";
            ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"删除失败！\",\"" + returnPage + "\")</script>");
        }
        else
        {
            string returnPage = "Post.aspx";
            Response.Redirect(returnPage);
        }
    }
}
