/*
 * Admin page for adding or editing investment-business categories. PostType reads the Type and
 * IT_ID query values: Type 0 adds a child under IT_ID, Type 1 loads IT_ID for editing, and no
 * query pair adds at the root. On save, an empty or "0" Type inserts one or more names and any
 * other Type updates the loaded record. Inserts stop at the first failure, which sets the error
 * field so the page shows an alert instead of redirecting.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DRALEVIA.Web.BasePage;
using DRALEVIA.Configuration;
using DRALEVIA.Business;
using DRALEVIA.Model;
using DRALEVIA.Core;
using System.Data;

public class xymanage_InviteBusinessman_TyepInfo : ManagePage
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected TextBox tbitname;
    protected System.Web.UI.HtmlControls.HtmlInputHidden hdbid;
    protected System.Web.UI.WebControls.Label lbremark;
    protected TextBox tbpitname;
    protected System.Web.UI.HtmlControls.HtmlInputHidden hditid;
    protected DropDownList ddlmodul;
    protected Button btadd;
    protected System.Web.UI.HtmlControls.HtmlInputButton btcancol;
    /// <summary>
    /// Set by InsertData on a -1 or -2 result; btadd_Click reads it to stop a batch and to skip the
    /// redirect.
    /// </summary>
    protected bool error;

    protected void Page_Load(object sender, EventArgs e)
    {
        CheckUserState("i_InviteBusinessType");
        if (!IsPostBack)
        {
            ddlBind();
            PostType();
            btadd.Attributes.Add("onclick", "javascript:return Input();");
        }
    }
    /// <summary>
    /// 绑定频道列表
    /// </summary>
    private void PostType()
    {
        InviteBusinessType ibt = new InviteBusinessType();

        // Both query values must be present for the child or edit modes; otherwise the parent box
        // is fixed to the root label.
        if (Request.QueryString["Type"] != null && Request.QueryString["IT_ID"] != null)
        {
            if (int.Parse(Request.QueryString["Type"]) == 0)//是子类别添加
            {
                if (Request.QueryString["IT_ID"].ToString() != "" && Request.QueryString["IT_ID"].ToString() != null)
                {
                    hditid.Value = Request.QueryString["IT_ID"].ToString();
                    tbpitname.Text = ibt.GetInviteBusinessTypeName(long.Parse(Request.QueryString["IT_ID"].ToString()));//获取父类别的名称
                    tbpitname.ReadOnly = true;
                }
            }
            else if (int.Parse(Request.QueryString["Type"]) == 1)//编辑
            {
                // In edit mode the module can't be changed and the name box becomes single-line,
                // since only one name is edited.
                ddlmodul.Enabled = false;
                lbremark.Visible = false;
                tbitname.TextMode = TextBoxMode.SingleLine;
                if (Request.QueryString["IT_ID"].ToString() != "" && Request.QueryString["IT_ID"].ToString() != null)
                {
                    BindData(long.Parse(Request.QueryString["IT_ID"]));
                }
            }
        }
        else
        {
            tbpitname.Text = "根目录";
            tbpitname.ReadOnly = true;
        }
    }
    //类别编辑 绑定数据
    private void BindData(long ctid)
    {
        InviteBusinessType ibt = new InviteBusinessType();
        string strWhere = " where IT_ID =" + ctid;
        DataTable dt = ibt.GetDataTable(strWhere, "");
        if (dt.Rows.Count > 0)
        {
            tbitname.Text = dt.Rows[0]["IT_Name"].ToString();
            hditid.Value = dt.Rows[0]["IT_ParentID"].ToString();
            // A parent id of 0 means a top-level category, shown as the root label instead of a
            // looked-up name.
            if (long.Parse(dt.Rows[0]["IT_ParentID"].ToString()) == 0)
            {
                tbpitname.Text = "根目录";
            }
            else
            {
                tbpitname.Text = ibt.GetInviteBusinessTypeName(long.Parse(dt.Rows[0]["IT_ParentID"].ToString()));
            }
            tbpitname.ReadOnly = true;
            hdbid.Value = dt.Rows[0]["IT_BID"].ToString();
            ddlmodul.SelectedValue = dt.Rows[0]["ModuleName"].ToString();
        }
        else
        {
            ClientScript.RegisterClientScriptBlock(GetType(), "01", "<script>alertmsg(\"抱歉,你要编辑的招商代理类别信息错误,可重新选择.\",\"InviteBusinessTypeList.aspx\");</script>");
        }
    }
    protected void ddlBind()
    {
        //绑定投资招商模块

        DataTable dt = DRALEVIA.Configuration.Module.Instance.GetItem("investment").ToTable;
        foreach (DataRow dr in dt.Rows)
        {
            ddlmodul.Items.Add(new ListItem(dr["CName"].ToString(), dr["EName"].ToString()));
        }

    }
    string backUrl = "InviteBusinessTypeList.aspx";
    private void InsertData(string tbName)
    {
        if ("" != tbName)
        {
            int num = 0;
            InviteBusinessType ibruo = new InviteBusinessType();
            InviteBusinessTypeInfo cti = new InviteBusinessTypeInfo();

            cti.IT_Name = tbName.Trim();
            cti.ModuleName = ddlmodul.SelectedValue.ToString();
            // IT_BID comes from the session only when it is set there; otherwise the new record
            // keeps its default.
            if (Session["IT_BID"] != null)
            {
                cti.IT_BID = long.Parse(Session["IT_BID"].ToString());
            }
            // The parent is IT_ID from the query string, or 0 (root) when it is absent.
            cti.IT_ParentID = Request.QueryString["IT_ID"] == null ? 0 : Convert.ToInt64(Request.QueryString["IT_ID"]);
            num = ibruo.Insert(cti);
            if (num < 0)
            {
                // Only -2 and -1 set the error flag and alert; any other negative result is not
                // reported here.
                if (num == -2)
                {
                    this.error = true;
                    ClientScript.RegisterClientScriptBlock(GetType(), "01", "<script>alertmsg(\"添加" + tbName + "子类别失败,可重新添加.\",\"" + backUrl + "\");</script>");
                }
                else if (num == -1)
                {
                    this.error = true;
                    ClientScript.RegisterClientScriptBlock(GetType(), "01", "<script>alertmsg(\"已有和" + tbName + "雷同合作子类别,请重新添加.\",\"" + backUrl + "\");</script>");
                }
            }
        }
    }
    protected void btadd_Click(object sender, EventArgs e)
    {
        if ("0" == XYRequest.GetQueryString("Type") || "" == XYRequest.GetQueryString("Type"))
        {
            // Full-width commas become ASCII commas, so "A，B" inserts A and B as separate
            // categories.
            string name = tbitname.Text.Trim().Replace("，", ",");
            // The batch path runs only when a comma appears after the first character; a name
            // starting with a comma goes to the single insert.
            if (name.IndexOf(",") > 0)
            {
                string[] arr = name.Split(',');
                for (int i = 0; i < arr.Length; i++)
                {
                    InsertData(arr[i].Trim());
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
                InsertData(tbitname.Text.Trim());
                if (!error)
                {
                    Response.Redirect(backUrl);
                }
            }
        }
        else
        {
            int num = 0;
            InviteBusinessType ibn = new InviteBusinessType();
            InviteBusinessTypeInfo cti = new InviteBusinessTypeInfo();
            cti.IT_Name = tbitname.Text.Trim();
            cti.ModuleName = ddlmodul.SelectedValue.ToString();
            // Update takes the id from the query and the parent and bid from the hidden fields
            // filled in BindData.
            cti.IT_ID = long.Parse(Request.QueryString["IT_ID"].ToString());
            cti.IT_ParentID = long.Parse(hditid.Value.Trim());
            cti.IT_BID = long.Parse(hdbid.Value.Trim());
            num = ibn.Update(cti);
            // Zero or more counts as success and returns to the list page.
            if (num >= 0)
            {
                Response.Redirect(backUrl);
            }
            else
            {
                ClientScript.RegisterClientScriptBlock(GetType(), "01", "<script>alertmsg(\"编辑指定招商代理类别失败,可重新编辑.\",\"InviteBusinessTypeList.aspx\");</script>");
            }
        }
    }
}
