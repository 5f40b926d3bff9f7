/*
 * Lists ShowType categories ten at a time, either the top level (parent 0) or the children of the
 * parent given by the SHT_ParentID query string, and deletes the checked rows. Page_Load binds the
 * first page, and the pager's PageChanged event rebinds. BindData builds one where clause and uses
 * it for both the row count and the page query. Deletion joins the checked row keys, refuses if
 * any of them has child categories, and otherwise deletes them and returns to the same list level.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DRALEVIA.Business;
using DRALEVIA.Core;
using DRALEVIA.Model;

/// <summary>
/// 类别管理
/// </summary>
public partial class xymanage_ShowInfoManage_ShowTypeList : DRALEVIA.Web.BasePage.ManagePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, postbacks included, before anything is bound.
        CheckUserState("i_ShowType");
        if (!IsPostBack)
        {
            // The value that the client function del() returns decides whether the delete postback
            // goes ahead.
            lnkDel.Attributes.Add("onclick", "javascript:return del();");
            page1.PageSize = 10;
            BindData();
        }
    }
    protected void BindData()
    {
        ShowType st = new ShowType();

        //查询条件
        string strTemp = " where SHT_ParentID = 0 ";
        // The parent id is parsed as a long, so a non-numeric SHT_ParentID throws before any query
        // runs.
        if (Request.QueryString["SHT_ParentID"] != null)
        {
            long parentId = long.Parse(Request.QueryString["SHT_ParentID"].ToString());
            strTemp = " where SHT_ParentID=" + parentId;
            ShowTypeInfo sf = st.GetItem(parentId);
            // The parent id is kept in Session only when the parent's own SHT_BID is 0. For
            // example, viewing children of category 5 with SHT_BID 0 stores "5".
            if (sf.SHT_BID == 0)
            {
                Session["SHT_BID"] = Request.QueryString["SHT_ParentID"].ToString();
            }
            caption.InnerText = sf.SHT_Name + "合作类别列表";
            // On a child list the add link becomes a return link, and lnkAdd_Click takes that
            // branch.
            lnkAdd.Text = "返回";
        }
        // The count and the page query share strTemp, so the pager total matches the rows shown.
        page1.RecTotal = Function.GetRows("i_ShowType", "SHT_ID", strTemp);
        DataTable dt = Function.GetPages(page1.PageSize, page1.CurPage, strTemp, " order by SHT_ID desc", " i_ShowType ", " * ", " SHT_ID ");

        if (dt.Rows.Count > 0)
        {
            this.gvlist.DataSource = dt;
            this.gvlist.DataBind();
        }
        else
        {
            this.lblMessage.Text = "没有相关信息";
            // A blank row lets the grid render with its headers, and its cells are then replaced
            // by one empty cell.
            dt.Rows.Add(dt.NewRow());
            this.gvlist.DataSource = dt;
            this.gvlist.DataBind();
            gvlist.Rows[0].Cells.Clear();
            gvlist.Rows[0].Cells.Add(new TableCell());
        }
    }

    private void Page1_PageChanged(object sender, EventArgs e)
    {
        // BindData reads the query string again, so the parent filter stays in place across page
        // changes.
        BindData();
    }
    protected override void OnInit(EventArgs e)
    {
        // Wires Page_Load and the pager handler before the base initialization runs.
        InitializeComponent();
        base.OnInit(e);
    }
    private void InitializeComponent()
    {
        this.Load += new System.EventHandler(this.Page_Load);

        this.page1.PageChanged += new xymanage_UserControl_page.EventHandler(Page1_PageChanged);

    }


    protected void lnkA_Click(object sender, EventArgs e)
    {
        this.ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>window.location.href=(\"ShowTypeInfo.aspx?CT_ID=" + long.Parse(Request.QueryString["SHT_ParentID"].ToString()) + "&Type=0\");</script>");
    }

    protected void lnkAdd_Click(object sender, EventArgs e)
    {
        if (Request.QueryString["SHT_ParentID"] != null)
        {
            this.ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>window.location.href=(\"ShowTypeList.aspx?SHT_ID=" + long.Parse(Request.QueryString["SHT_ParentID"].ToString()) + "\");</script>");
        }
        else
        {
            Response.Redirect("ShowTypeInfo.aspx");
        }
    }

    /// <summary>
    /// 删除合作类别
    /// </summary>
    protected void lnkDel_Click(object sender, EventArgs e)
    {
        ShowType st = new ShowType();
        string TypeIDs = "";
        foreach (GridViewRow gr in gvlist.Rows)
        {
            if (((System.Web.UI.WebControls.CheckBox)gr.FindControl("chkExport")).Checked)
            {
                // Checked keys 3 and 7 build ",3,7", and the next step strips the leading comma to
                // give "3,7".
                TypeIDs += "," + gvlist.DataKeys[gr.DataItemIndex].Value.ToString();
            }
        }
        if (TypeIDs.IndexOf(",") == 0) TypeIDs = TypeIDs.Substring(1);
        // Any positive count blocks the whole deletion, so no selected row is deleted.
        int issontype = st.IsHaveSonType(TypeIDs);
        if (issontype <= 0)
        {
            int result = st.Delete(TypeIDs);
            // Any result of 0 or more counts as success.
            if (result >= 0)
            {
                if (Request.QueryString["SHT_ParentID"] != null)
                {
                    long ht_parentid = long.Parse(Request.QueryString["SHT_ParentID"]);

                    // The redirect keeps the parent filter, so the user stays on the same level.
                    Response.Redirect("ShowTypeList.aspx?SHT_ParentID=" + ht_parentid + "");
                }
                else
                {
                    Response.Redirect("ShowTypeList.aspx");
                }
            }
            else
            {
                if (Request.QueryString["SHT_ParentID"] != null)
                {
                    long ht_parentid = long.Parse(Request.QueryString["SHT_ParentID"]);
                    // Passes the failure message and the return URL to the client function
                    // alertmsg.
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"删除合作类别信息失败,可重新操作\",\"ShowTypeList.aspx?SHT_ParentID=" + ht_parentid + "\");</script>");

                }
                else
                {
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"删除合作类别信息失败,可重新操作.\",\"ShowTypeList.aspx\");</script>");

                }
            }
        }
        else//有子类别
        {
            if (Request.QueryString["SHT_ParentID"] != null)
            {
                long ht_parentid = long.Parse(Request.QueryString["SHT_ParentID"]);

                ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"你选择的类别下还有子类别,请先删除子类别.\",\"ShowTypeList.aspx?SHT_ParentID=" + ht_parentid + "\");</script>");

            }
            else
            {
                ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"你选择的类别下还有子类别,请先删除子类别.\",\"ShowTypeList.aspx\");</script>");

            }
        }
    }
}
