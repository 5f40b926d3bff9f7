/*
 * Admin form that adds or edits exhibition type records, depending on the Type and SHT_ID query
 * values. Page_Load calls CheckUserState, fills the module list, and lets PostType set the form up
 * for adding at root, adding under a parent, or editing. When editing, BindData loads the record
 * and keeps its parent ID and SHT_BID in hidden fields. btadd_Click either inserts one or more
 * comma-separated names through InsertData, which reports failure in the shared error field, or
 * updates the edited record. Successes redirect to the list; failures show an alert.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using DRALEVIA.Configuration;
using DRALEVIA.Core;
using DRALEVIA.Model;

public partial class xymanage_ShowInfoManage_ShowTypeInfo : DRALEVIA.Web.BasePage.ManagePage
{
    /// <summary>
    /// Target page for the alerts and redirects of the add path.
    /// </summary>
    private string backUrl = "ShowTypeList.aspx";

    protected void Page_Load(object sender, EventArgs e)
    {
        CheckUserState("i_ShowType");
        if (!IsPostBack)
        {
            // ddlBind runs before PostType so that the module value BindData selects when editing
            // is already among the list items.
            ddlBind();
            PostType();
            btadd.Attributes.Add("onclick", "javascript:return Input();");
        }
    }
    private void PostType()
    {
        DRALEVIA.Business.ShowType ctb = new DRALEVIA.Business.ShowType();

        // Both query values must be present; otherwise the form adds a top-level type and shows
        // the fixed root name as parent. Type 0 adds a child of SHT_ID and Type 1 edits SHT_ID.
        // int.Parse throws on a non-numeric Type.
        if (Request.QueryString["Type"] != null && Request.QueryString["SHT_ID"] != null)
        {
            if (int.Parse(Request.QueryString["Type"]) == 0)
            {
                if (Request.QueryString["SHT_ID"].ToString() != "" && Request.QueryString["SHT_ID"].ToString() != null)
                {
                    hdctid.Value = Request.QueryString["SHT_ID"].ToString();
                    // The parent's name is shown read-only while hdctid keeps its ID.
                    tbpctname.Text = ctb.GetShowTypeName(long.Parse(Request.QueryString["SHT_ID"].ToString()));
                    tbpctname.ReadOnly = true;
                }
            }
            else if (int.Parse(Request.QueryString["Type"]) == 1)
            {
                // Editing locks the module, hides the remark and makes the name box single-line,
                // because the edit path saves the whole text as one name.
                ddlmodul.Enabled = false;
                lbremark.Visible = false;
                tbctname.TextMode = TextBoxMode.SingleLine;
                if (Request.QueryString["SHT_ID"].ToString() != "" && Request.QueryString["SHT_ID"].ToString() != null)
                {
                    BindData(long.Parse(Request.QueryString["SHT_ID"]));
                }
            }
        }
        else
        {
            tbpctname.Text = "根目录";
            tbpctname.ReadOnly = true;
        }
    }
    private void BindData(long ctid)
    {
        DRALEVIA.Business.ShowType ctb = new DRALEVIA.Business.ShowType();
        // ctid is a long, so only a number reaches the where clause.
        string strWhere = " where SHT_ID =" + ctid;
        DataTable dt = ctb.GetDataTable(strWhere, "");
        if (dt.Rows.Count > 0)
        {
            tbctname.Text = dt.Rows[0]["SHT_Name"].ToString();
            // hdctid receives the parent ID and hdmtid the SHT_BID, and btadd_Click reads both
            // back when saving. A parent ID of 0 stands for the root.
            hdctid.Value = dt.Rows[0]["SHT_ParentID"].ToString();
            if (long.Parse(dt.Rows[0]["SHT_ParentID"].ToString()) == 0)
            {
                tbpctname.Text = "根目录";
            }
            else
            {
                tbpctname.Text = ctb.GetShowTypeName(long.Parse(dt.Rows[0]["SHT_ParentID"].ToString()));
            }
            tbpctname.ReadOnly = true;
            hdmtid.Value = dt.Rows[0]["SHT_BID"].ToString();
            ddlmodul.SelectedValue = dt.Rows[0]["ModuleName"].ToString();

        }
        else
        {
            // An ID with no matching row shows an alert that leads back to the list.
            this.ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"抱歉,你要编辑的展会类别信息错误,可重新选择.\",\"ShowTypeList.aspx\");</script>");
        }

    }
    protected void ddlBind()
    {
        DataTable dt = DRALEVIA.Configuration.Module.Instance.GetItem("exhibition").ToTable;

        foreach (DataRow dr in dt.Rows)
        {
            ddlmodul.Items.Add(new ListItem(dr["CName"].ToString(), dr["EName"].ToString()));
        }

    }

    /// <summary>
    /// InsertData sets this when Insert returns -1 or -2. btadd_Click reads it to stop a batch and
    /// skip the redirect so the alert can show. Each request gets a new page instance, so it starts
    /// false.
    /// </summary>
    private bool error = false;
    private void InsertData(string tbName)
    {
        // Blank names are skipped without error, so "A,,B" inserts A and B.
        if ("" != tbName.Trim())
        {
            int ty = 0;
            DRALEVIA.Business.ShowType typeb = new DRALEVIA.Business.ShowType();
            DRALEVIA.Model.ShowTypeInfo type = new DRALEVIA.Model.ShowTypeInfo();
            type.SHT_Name = tbName.Trim();
            type.ModuleName = ddlmodul.SelectedValue.ToString();
            // SHT_BID comes from the session when set; otherwise the model's default stays.
            if (Session["SHT_BID"] != null)
            {
                type.SHT_BID = long.Parse(Session["SHT_BID"].ToString());
            }
            // The parent is SHT_ID from the query, or 0 (root) when it is absent.
            type.SHT_ParentID = Request.QueryString["SHT_ID"] == null ? 0 : Convert.ToInt64(Request.QueryString["SHT_ID"]);
            ty = typeb.Insert(type);
            if (ty < 0)
            {
                if (ty == -2)
                {
                    error = true;
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"添加" + HttpUtility.JavaScriptStringEncode(tbName) + "失败,可重新添加.\",\"" + backUrl + "\");</script>");
                }
                else if (ty == -1)
                {
                    error = true;
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"已有和" + HttpUtility.JavaScriptStringEncode(tbName) + "雷同展会子类别,请重新添加.\",\"" + backUrl + "\");</script>");
                }
            }
        }
    }
    protected void btadd_Click(object sender, EventArgs e)
    {
        if (("" == DRALEVIA.Core.XYRequest.GetQueryString("Type")) ||
            ("0" == DRALEVIA.Core.XYRequest.GetQueryString("Type")))
        {
            // Full-width commas become ASCII ones so both kinds separate names; for example, "A，B"
            // becomes "A,B" and inserts A, then B. A comma only at index 0 does not count, so that
            // text goes whole to the single-insert branch.
            string tbnames = tbctname.Text.Trim().Replace("，", ",");
            if (tbnames.IndexOf(",") > 0)//考虑同时添加多个类别信息
            {
                string[] tbname = tbnames.Split(',');
                for (int i = 0; i < tbname.Length; i++)
                {
                    // The loop stops on the first failure; names inserted before it stay saved.
                    InsertData(tbname[i].Trim());
                    if (error)
                    {
                        break;
                    }
                }
                if (!error)
                {
                    Response.Redirect(backUrl);
                }
            }
            else
            {
                InsertData(tbctname.Text.Trim());
                if (!error)
                {
                    Response.Redirect(backUrl);
                }
            }
        }
        else
        {
            int ty = 0;
            DRALEVIA.Business.ShowType typeb = new DRALEVIA.Business.ShowType();
            DRALEVIA.Model.ShowTypeInfo type = new DRALEVIA.Model.ShowTypeInfo();
            type.SHT_Name = tbctname.Text;
            type.ModuleName = ddlmodul.SelectedValue.ToString();
            // On the edit path the ID comes from the query, and SHT_BID and the parent ID come
            // from the hidden fields BindData filled. long.Parse throws if any of them is empty.
            type.SHT_ID = long.Parse(Request.QueryString["SHT_ID"].ToString());
            type.SHT_BID = long.Parse(hdmtid.Value.Trim());
            type.SHT_ParentID = long.Parse(hdctid.Value.Trim());

            ty = typeb.Update(type);
            // Update results of 0 or more count as success.
            if (ty >= 0)
            {
                Response.Redirect("ShowTypeList.aspx");
            }
            else
            {
                this.ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"编辑指定展会信息类别失败,可重新编辑.\",\"ShowTypeList.aspx\");</script>");
            }
        }
    }
}
