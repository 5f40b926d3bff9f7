/*
 * Adds or edits nodes of a machining category tree, chosen by the Type and MT_ID query values. On
 * first load, ddlBind fills the module dropdown. PostType then does one of three things: shows the
 * parent for an add (Type 0), loads the record for an edit (Type 1) through BindData, or shows the
 * root when the values are absent. On submit, btadd_Click either inserts one or several
 * comma-separated names through InsertData, or updates the edited name. InsertData reports
 * failures through client alerts and the shared error flag, and the page redirects to the list
 * only when nothing failed.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DRALEVIA.Business;
using DRALEVIA.Model;
using DRALEVIA.Core;
using DRALEVIA.Web.BasePage;

public partial class xymanage_Demand_MachiningTypeInfo : DRALEVIA.Web.BasePage.ManagePage
{
    /// <summary>
    /// Set by InsertData when an insert fails; btadd_Click reads it to stop a batch and skip the
    /// redirect. Each request gets a new page instance, so it starts false every time.
    /// </summary>
    protected bool error = false;
    /// <summary>
    /// Redirect target after a successful add, and the return address passed to alertmsg when an
    /// add fails.
    /// </summary>
    protected string backUrl = "MachiningTypeList.aspx";
    protected void Page_Load(object sender, EventArgs e)
    {
        this.CheckUserState("i_MachiningType");
        if (!this.IsPostBack)
        {
            // ddlBind must run before PostType, because BindData sets ddlmodul.SelectedValue,
            // which throws when the value is not yet among the items.
            ddlBind();
            PostType();
            // Clicking first runs the client Input function and posts back only if it returns
            // true.
            btadd.Attributes.Add("onclick", "javascript:return Input();");
        }
    }
    //加载时绑定数据
    private void PostType()
    {
        MachiningType MTClass = new MachiningType();
        // Both values must be present; if either is missing the page falls to the root branch.
        // int.Parse throws on a non-numeric Type.
        if (Request.QueryString["Type"] != null && Request.QueryString["MT_ID"] != null)
        {
            if (int.Parse(Request.QueryString["Type"]) == 0)
            {
                if (Request.QueryString["MT_ID"].ToString() != "" && Request.QueryString["MT_ID"].ToString() != null)
                {
                    // For an add, hdmtid holds the parent ID and the parent name is shown
                    // read-only.
                    hdmtid.Value = Request.QueryString["MT_ID"].ToString();
                    tbpmtname.Text = MTClass.GetMachiningTypeName(long.Parse(Request.QueryString["MT_ID"].ToString()));
                    this.tbpmtname.ReadOnly = true;
                }
            }
            else if (int.Parse(Request.QueryString["Type"]) == 1)
            {
                // Edit mode locks the module choice, hides the remark and shows the name box as a
                // single line.
                ddlmodul.Enabled = false;
                lbremark.Visible = false;
                this.tbmtname.TextMode = TextBoxMode.SingleLine ;
                if (Request.QueryString["MT_ID"].ToString() != "" && Request.QueryString["MT_ID"].ToString() != null)
                {
                    BindData(long.Parse(Request.QueryString["MT_ID"]));
                }
            }
        }
        else
        {
            tbpmtname.Text = "根目录";
            this.tbpmtname.ReadOnly = true;
           
        }
    }
    //编辑模式下绑定数据
    private void BindData(long ctid)
    {
        MachiningType mtdata = new MachiningType();
        // ctid is a long, so the concatenated clause holds only digits.
        string str = " where MT_ID =" + ctid;
        DataTable dt = mtdata.GetDataTable(str, "");
        if (dt.Rows.Count > 0)
        {
            tbmtname.Text = dt.Rows[0]["MT_Name"].ToString();
            // hdmtid gets the parent ID, matching its meaning in add mode; a parent ID of 0 marks
            // a top-level node and shows the root text instead of a lookup.
            hdmtid.Value = dt.Rows[0]["MT_ParentID"].ToString();
            if (long.Parse(dt.Rows[0]["MT_ParentID"].ToString()) == 0)
            {
                tbpmtname.Text = "根目录";
            }
            else
            {
                tbpmtname.Text = mtdata.GetMachiningTypeName(long.Parse(dt.Rows[0]["MT_ParentID"].ToString()));
            }
            this.tbpmtname.ReadOnly = true;
            // MT_BID goes to hdbid, a separate hidden field from the parent ID.
            hdbid.Value = dt.Rows[0]["MT_BID"].ToString();
            ddlmodul.SelectedValue = dt.Rows[0]["ModuleName"].ToString() ;
        }
        else
        {
            // With no matching row, alertmsg is called with the message and the list page.
            this.ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"抱歉,你要编辑的加工类别信息错误,可重新选择.\",\"MachiningTypeList.aspx\");</script>");
        }
    }
    //DropDownList的绑定
    protected void ddlBind()
    {
        // Each row of the machining module config becomes one item, with CName as text and EName
        // as value.
        DataTable dt = moduleConfig.GetItem("machining").ToTable;
        foreach (DataRow dr in dt.Rows)
        {
            this.ddlmodul.Items.Add(new ListItem(dr["CName"].ToString(), dr["EName"].ToString()));
        }

    }
    //插入数据
    private void InsertData(string tbname)
    {
        // An empty name returns without inserting or setting error, so blank entries such as the
        // middle of A,,B are skipped quietly.
        if ("" != tbname)
        {
            int flag = 0;
            MachiningType mtype = new MachiningType();
            MachiningTypeInfo mInfo = new MachiningTypeInfo();
            mInfo.MT_Name = tbname;
            if (Session["MT_BID"] != null)
            {
                // Without the session value, MT_BID keeps its default.
                mInfo.MT_BID = long.Parse(Session["MT_BID"].ToString());
            }
            // The parent is the MT_ID query value; Convert.ToInt64 reads a missing value as 0.
            mInfo.MT_ParentID = Convert.ToInt64(Request.QueryString["MT_ID"]);
            mInfo.ModuleName = ddlmodul.SelectedValue.ToString();
            flag = mtype.Insert(mInfo);
            // Insert returns a non-negative value on success, -2 on failure and -1 when a
            // same-named type exists; any other negative value sets no error and shows no alert.
            if (flag >= 0)
            { }
            else if (flag == -2)
            {
                this.ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"添加类别" + HttpUtility.JavaScriptStringEncode(tbname) + "失败,可重新添加.\",\"" + backUrl + "\");</script>");
                error = true;
            }
            else if (flag == -1)
            {
                error = true;
                this.ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"已有和" + HttpUtility.JavaScriptStringEncode(tbname) + "雷同加工子类别,请重新添加.\",\"" + backUrl + "\");</script>");
            }
        }
    }
    //确认按钮
    protected void btadd_Click(object sender, EventArgs e)
    {
        if (Request.QueryString["Type"] != null && Request.QueryString["MT_ID"] != null)
        {
            if (int.Parse(Request.QueryString["Type"]) == 0)//添加
            {
                string[] tbName;
                // Full-width commas become ASCII ones, so A，B, C splits into A, B and C after
                // trimming.
                string tbnames = tbmtname.Text.Trim().Replace("，", ",");
                // Only a comma after the first character takes the list path; text such as ,A is
                // inserted as one name.
                if (tbnames.IndexOf(",") > 0)
                {
                    tbName = tbnames.Split(',');
                    for (int i = 0; i < tbName.Length; i++)
                    {
                        InsertData(tbName[i].Trim());
                        // The loop stops at the first failure, so later names are not tried, and
                        // the redirect is skipped so the registered alert script reaches the
                        // browser.
                        if (error == true) break;
                    }
                    if (error == false) Response.Redirect(backUrl);
                }
                else
                {
                    InsertData(tbmtname.Text.Trim());
                    if (error == false) Response.Redirect(backUrl);
                }
            }
            else//编辑
            {
                int flag = 0;
                MachiningType mtype = new MachiningType();
                MachiningTypeInfo mInfo = new MachiningTypeInfo();
                // Only the name and ID go to Update; the name is not trimmed here, unlike in add
                // mode.
                mInfo.MT_Name = tbmtname.Text;
                mInfo.MT_ID = long.Parse(Request.QueryString["MT_ID"].ToString());
                flag = mtype.Update(mInfo);
                if (flag >= 0)
                {
                    // Response.Redirect ends the response by default, so nothing after it runs.
                    Response.Redirect("MachiningTypeList.aspx");
                }
                else
                {
                    this.ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"编辑指定加工类别失败,可重新编辑.\",\"MachiningTypeList.aspx\");</script>");
                }
            }
        }
    }
}
