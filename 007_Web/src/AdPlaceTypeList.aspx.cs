/*
 * Lists ad place types one level at a time: no AT_PID shows root types, and AT_PID=n shows the
 * children of n under a caption built from n's name. The page1 pager gets its total from GetRows
 * and its page size from settings. GetPages fetches the current page with the same where clause,
 * and PageChanged, wired in OnInit, triggers a rebind. Delete joins the keys of checked rows into
 * a comma list and is refused when GetSonType reports child types. Row binding numbers each row
 * and swaps the parent id cell for the parent's name.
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

public partial class xymanage_advertising_AdPlaceTypeList : ManagePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
            CheckUserState("b_AdPlaceType");
        if (!IsPostBack)
        {
            // The client-side del() function must return true for the delete postback to go ahead.
            lnkDel.Attributes.Add("onclick", "javascript:return del();");




            // The page size is set before the first BindData so that the count and the page query
            // use the same size.
            page1.PageSize = SystemManagement.Instance.PageSize;
            BindData();
        }
    }

    protected void BindData()
    {
        AdPlaceType bll = new AdPlaceType();
        // With no AT_PID in the query string, the list shows root types.
        string strWhere = " where AT_PID=0";
        if (Request.QueryString["AT_PID"] != null)
        {
            strWhere = " where AT_PID=" + int.Parse(Request.QueryString["AT_PID"].ToString());
            // For a child level, the caption shows the parent's name, lnkAdd is relabelled and
            // lnkA is shown. Both click handlers read AT_PID and depend on it being present.
            caption.InnerText = bll.GetAdPlaceTypeName(int.Parse(Request.QueryString["AT_PID"].ToString())) + "类别列表";
            lnkAdd.Text="返回";
            lnkA.Visible = true;
        }
        // The total and the page fetch share strWhere, so the pager's page count matches the rows
        // it can fetch.
        this.page1.RecTotal = DRALEVIA.Core.Function.GetRows("b_AdPlaceType", "AT_ID", strWhere);
        // Fetches the current page of four columns, newest AT_ID first.
        DataTable dt = DRALEVIA.Core.Function.GetPages(page1.PageSize, page1.CurPage, strWhere, " Order by AT_ID DESC",
                "b_AdPlaceType", "AT_ID,AT_Name,AT_PID,AT_Alt", "AT_ID");
        if (dt.Rows.Count > 0)
        {
            gvlist.DataSource = dt;
            gvlist.DataBind();
        }
        else
        {
            // Binding with no data source leaves the grid empty, and the message label explains
            // why.
            gvlist.DataBind();
            lblMessage.Text = "没有相关信息";
        }
    }


    /// <summary>
    /// 删除
    /// </summary>

    protected void lnkDel_Click(object sender, EventArgs e)
    {
        string id = "";
        foreach (GridViewRow gr in gvlist.Rows)
        {
            if (((CheckBox)gr.FindControl("chkExport")).Checked)
            {
                // Each checked row adds ",key"; checking keys 3 and 7 builds ",3,7".
                id = id + "," + gvlist.DataKeys[gr.DataItemIndex].Value.ToString();
            }
        }
        // The leading comma is removed, so ",3,7" becomes "3,7". If nothing is checked, id stays
        // "" and is passed on as it is.
        if (id.IndexOf(",") == 0)
        {
            id = id.Substring(1);
        }
        AdPlaceType bll = new AdPlaceType();
        int c = bll.GetSonType(id);
        // A positive count means at least one selected type has children, so nothing is deleted.
        if (c<=0)
            {
                int result = bll.Delete(id);
                Log l = new Log();
                LogInfo mode = new LogInfo();
                mode.L_Title = "广告类别管理";
                mode.L_MF = "广告类别管理";
                if (Session["UM_ID"].ToString() != "")
                {
                    mode.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
                }
                if (result >= 0)
                {
                    mode.L_Content = "删除广告类别成功";
                    l.Insert(mode);
                    // After a delete, the list reloads at root level whatever level was being
                    // viewed.
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"删除广告类别成功\",\"AdPlaceTypeList.aspx\")</script>");
                }
                else
                {
                    mode.L_Content = "删除广告类别失败";
                    l.Insert(mode);
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"删除广告类别失败,可以重新操作.\",\"AdPlaceTypeList.aspx\")</script>");
                }
            }
            else
            {
                ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"你所要删除的类别下面有子类别,请先删除子类别.\",'',false)</script>");

            }
    }
    protected void lnkAdd_Click(object sender, EventArgs e)
    {
        if (Request.QueryString["AT_PID"] != null)
        {
            ClientScript.RegisterClientScriptBlock(this.GetType(), "", "<script>window.location.href=(\"AdPlaceTypeList.aspx?AT_ID=" + int.Parse(Request.QueryString["AT_PID"].ToString()) + "\")</script>");
        }
        else
        {
            // At root level, this button opens the add form with no query string, which creates a
            // root type.
            Response.Redirect("AdPlaceType.aspx");
        }
    }
    private void Page1_PageChanged(object sender, System.EventArgs e)
    {
        BindData();
    }

    #region Web 窗体设计器生成的代码
    override protected void OnInit(EventArgs e)
    {
        //
        // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
        //
        InitializeCulture();
        // The handler is attached on every request, including postbacks, so a page change reaches
        // BindData.
        page1.PageChanged += new xymanage_UserControl_page.EventHandler(this.Page1_PageChanged);
        base.OnInit(e);
    }

    /// <summary>
    /// 设计器支持所需的方法 - 不要使用代码编辑器修改
    /// 此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
        this.Load += new System.EventHandler(this.Page_Load);
        page1.PageChanged += new xymanage_UserControl_page.EventHandler(this.Page1_PageChanged);
    }
    #endregion



    protected void gvlist_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            AdPlaceType bll = new AdPlaceType();
            // Cells[1] shows the row's 1-based position on the current page; the third row shows
            // 3.
            e.Row.Cells[1].Text = Convert.ToString(e.Row.RowIndex + 1);
            // Cells[4] holds the parent id as text: "0" becomes the root label, and any other
            // value is replaced by that parent's name, looked up once per row.
            if (e.Row.Cells[4].Text != "")
            {
                if (e.Row.Cells[4].Text == "0")
                {
                    e.Row.Cells[4].Text = "根类别";
                }
                else
                {
                    int a = Convert.ToInt32(e.Row.Cells[4].Text);
                    e.Row.Cells[4].Text = bll.GetAdPlaceTypeName(a).ToString();
                }
            }
        }
    }

    protected void lnkA_Click(object sender, EventArgs e)
    {
        // Opens the add form in child mode (Type=0) under the parent being viewed.
        ClientScript.RegisterClientScriptBlock(this.GetType(), "", "<script>window.location.href=(\"AdPlaceType.aspx?AT_ID=" + int.Parse(Request.QueryString["AT_PID"].ToString()) + "&Type=0\")</script>");
    }
}
