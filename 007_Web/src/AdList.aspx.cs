/*
 * Shows advertising records from the XYV_AdInfo view in a paged grid, formats their cells, deletes
 * the rows whose boxes are checked and logs each deletion. Page_Load checks access, and on the
 * first request it copies the configured page size into the pager and binds the grid. Later pager
 * changes call BindData again. gvlist_RowDataBound numbers and shortens cells as each row is
 * bound. GetPic turns the ad type code into an icon for the markup.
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
using Utils = DRALEVIA.Core.Utils;

public partial class advertising_AdList : ManagePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
            // Access check for the b_AdInfo right; it runs on every request, postbacks included.
            CheckUserState("b_AdInfo");
        if (!IsPostBack)
        {
            lnkDel.Attributes.Add("onclick", "javascript:return del();");
            // The page size must be set before BindData, because BindData passes it to GetPages.
            page1.PageSize =SystemManagement.Instance.PageSize;
            BindData();
        }
    }
    protected void BindData()
    {
        string strWhere = " where 1=1 ";
        // The total row count goes to the pager first so it can work out how many pages exist;
        // GetPages then returns only the current page, newest AD_ID first.
        page1.RecTotal = Function.GetRows("XYV_AdInfo", "AD_ID", strWhere);
        DataTable dt = Function.GetPages(page1.PageSize, page1.CurPage, strWhere, " Order by AD_ID DESC",
                " XYV_AdInfo", "AD_ID,AD_Name,AP_Name,AD_LinkURL,AD_Type,AD_NoteText,AD_PicURL,AD_Alt", "AD_ID");
        if (dt.Rows.Count > 0)
        {
            lblMessage.Text = "";
            gvlist.DataSource = dt;
            gvlist.DataBind();
        }
        else
        {
            // Binding with no data source clears the rows left over from the previous bind.
            gvlist.DataBind();
            lblMessage.Text = "没有相关信息！";
        }
    }
    protected void gvlist_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // The row number is counted within the current page, so the third row on every page
            // shows 3.
            e.Row.Cells[1].Text = Convert.ToString(e.Row.RowIndex + 1);
            if (e.Row.Cells[7].Text.Length > 20)
            {
                // Texts longer than 20 characters are cut by Utils.IsLength with a limit of 20.
                e.Row.Cells[7].Text = Utils.IsLength(20, e.Row.Cells[7].Text);
            }
            // An empty bound cell renders as "&nbsp;". That is only 6 characters, so the
            // truncation above leaves it alone and it is replaced by "--" here.
            if (e.Row.Cells[7].Text.ToString() == "&nbsp;")
            {
                e.Row.Cells[7].Text = "--";
            }
            if (e.Row.Cells[8].Text.Length > 25)
            {
                e.Row.Cells[8].Text = Utils.IsLength(25, e.Row.Cells[8].Text);
            }
        }
    }
    protected void lnkDel_Click(object sender, EventArgs e)
    {
        string id = "";
        foreach (GridViewRow gr in gvlist.Rows)
        {
            if (((CheckBox)gr.FindControl("chkExport")).Checked)
            {
                // Builds ",3,7" for checked keys 3 and 7; the leading comma is stripped below to
                // give "3,7". If nothing is checked, id stays "".
                id = id + "," + gvlist.DataKeys[gr.DataItemIndex].Value.ToString();
            }
        }
        if (id.IndexOf(",") == 0)
        {
            id = id.Substring(1);
        }
        AdPlace bll = new AdPlace();
        int result = bll.Delete(id);
        Log l = new Log();
        LogInfo mode = new LogInfo();
        mode.L_Title = "广告模块管理";
        mode.L_MF = "广告条管理";
        mode.L_Content = "删除广告条信息成功";
        // Needs Session["UM_ID"] to be present. An empty value leaves the log entry without a user
        // id.
        if (Session["UM_ID"].ToString() != "")
        {
            mode.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
        }
        if (result<0)
        {
            mode.L_Content = "删除广告条信息失败";
            // Only a failure produces a script. On success the log is written with the success
            // text and no script is registered.
            ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"删除失败.\",\"AdList.aspx\")</script>");
        }
        l.Insert(mode);
    }
    protected void lnkAdd_Click(object sender, EventArgs e)
    {
        Response.Redirect("AdAdd.aspx");
    }
    private void Page1_PageChanged(object sender, EventArgs e)
    {
        BindData();
    }
    #region Web 窗体设计器生成的代码
    /// <summary>
    /// The handlers are attached before base.OnInit so that Load and PageChanged are wired for this
    /// request.
    /// </summary>
    override protected void OnInit(EventArgs e)
    {
        InitializeComponent();
        base.OnInit(e);
    }

    private void InitializeComponent()
    {
        this.Load += new System.EventHandler(this.Page_Load);
        page1.PageChanged += new xymanage_UserControl_page.EventHandler(this.Page1_PageChanged);
    }


	#endregion

    /// <summary>
    /// Type "1" gives the text icon and "2" the picture icon; any other value, empty included,
    /// gives the flash icon.
    /// </summary>
    public string GetPic(string type)
    {
        if (type == "1")
            return "<div align=center><img src='../images/text.gif' alt='文字广告' /></div>";
        else if (type == "2")
            return "<div align=center><img src='../images/picture.gif' alt='图片广告' /></div>";
        else
            return "<div align=center><img src='../images/flash.gif' alt='flash广告' /></div>";
    }
}
