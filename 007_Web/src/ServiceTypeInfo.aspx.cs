/*
 * Serves an admin form that either adds service categories under a parent or edits one existing
 * category, depending on the Type and ST_ID query values. On first load it checks the
 * i_ServiceType permission and fills the module list. PostType then sets the form up for add or
 * edit mode, and in edit mode it calls BindData to load the record into the boxes and hidden
 * fields. On submit, btadd_Click either splits the name box on commas and calls InsertData once
 * per name, or builds an update from the hidden fields. The error field carries an insert failure
 * from InsertData back to btadd_Click, so it can stop inserting and skip the redirect.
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
using DRALEVIA.Web.BasePage;
using DRALEVIA.Model;
using DRALEVIA.Business;
using DRALEVIA.Core;
using DRALEVIA.Configuration;

public partial class xymanage_Surrogate_ServiceTypeInfo : ManagePage
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.TextBox tbstname;
    /// <summary>
    /// Holds the ST_BID of the category being edited; btadd_Click parses it back into the update.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlInputHidden hdmid;
    protected System.Web.UI.WebControls.Label lbremark;
    protected System.Web.UI.WebControls.TextBox tbpstname;
    /// <summary>
    /// Holds the parent category id: the ST_ID from the query in add mode, or the loaded
    /// ST_ParentID in edit mode.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlInputHidden hdstid;
    protected System.Web.UI.WebControls.DropDownList ddlmodul;
    protected System.Web.UI.WebControls.Button btadd;
    protected System.Web.UI.HtmlControls.HtmlInputButton btcancol;

    string backUrl = "ServiceTypeList.aspx";  
    /// <summary>
    /// Set by InsertData when the business layer reports a failure; it starts false on each request
    /// because ASP.NET builds a new page object per request.
    /// </summary>
    bool error = false;
    protected void Page_Load(object sender, EventArgs e)
    {        
        CheckUserState("i_ServiceType");       
        if (!IsPostBack)
        {
            ddlBind();
            PostType();
            // Makes the button run the client-side Input() check first; a false return cancels the
            // postback.
            btadd.Attributes.Add("onclick", "javascript:return Input();");
        }
    }
    /// <summary>
    /// 从远端类别列表页面提交的信息
    /// </summary>
    private void PostType()
    {
        DRALEVIA.Business.ServiceType servertype = new DRALEVIA.Business.ServiceType();      
        // When either value is missing, the form defaults to adding a top-level category and shows
        // the root label as the parent.
        if (Request.QueryString["Type"] != null && Request.QueryString["ST_ID"] != null)//Type (0-添加  1-修改),ST_ID
        {            
            if (int.Parse(Request.QueryString["Type"]) == 0)
            {
                if (Request.QueryString["ST_ID"].ToString() != "" && Request.QueryString["ST_ID"].ToString()!=null)
                {
                    this.hdstid.Value = Request.QueryString["ST_ID"].ToString();
                    // Add mode with a parent: for example, ST_ID=12 shows the name of category 12
                    // read-only, and InsertData later writes ST_ParentID 12 for each new entry.
                    this.tbpstname.Text = servertype.GetServiceTypeName(long.Parse(Request.QueryString["ST_ID"].ToString()));
                    this.tbpstname.ReadOnly = true;
                }
            }
            else if (int.Parse(Request.QueryString["Type"]) == 1)
            {
                // Edit mode locks the module choice, hides the remark label and switches the name
                // box to a single line, so only one name is edited.
                ddlmodul.Enabled = false;
                lbremark.Visible = false;
                this.tbstname.TextMode = TextBoxMode.SingleLine;
                if (Request.QueryString["ST_ID"].ToString() != "" && Request.QueryString["ST_ID"].ToString() != null)
                {
                    this.BindData(long.Parse(Request.QueryString["ST_ID"]));
                }
            }
        }
        else
        {
            this.tbpstname.Text = "根目录";
            this.tbpstname.ReadOnly = true;
        }
    }
    /// <summary>
    /// 编辑服务信息类别时，绑定数据源
    /// </summary>
    /// <param name="stid"></param>
    private void BindData(long stid)
    {      
        DRALEVIA.Business.ServiceType servertype = new DRALEVIA.Business.ServiceType();
        string strwhere = " where ST_ID =" + stid;        
        DataTable dt = servertype.GetDataTable(strwhere, "");
       
        if (dt.Rows.Count > 0)
        {
            this.tbstname.Text = dt.Rows[0]["ST_Name"].ToString();
            // Keeps the stored parent id for the update, because edit mode offers no way to change
            // the parent.
            this.hdstid.Value = dt.Rows[0]["ST_ParentID"].ToString();                       
            // A parent id of 0 marks a top-level category, so the root label is shown instead of a
            // looked-up name.
            if (long.Parse(dt.Rows[0]["ST_ParentID"].ToString()) == 0)
            {
                this.tbpstname.Text = "根目录";               
            }
            else
            {               
                this.tbpstname.Text = servertype.GetServiceTypeName(long.Parse(dt.Rows[0]["ST_ParentID"].ToString()));
            }
            this.tbpstname.ReadOnly = true;

            // ST_BID is kept in hdmid, and the stored module is preselected for the update.
            this.hdmid.Value = dt.Rows[0]["ST_BID"].ToString();
            ddlmodul.SelectedValue = dt.Rows[0]["ModuleName"].ToString();
        }
        else
        {
            // No matching row was found, so the alert sends the user back to the list page.
            ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"抱歉,你要编辑的服务类别信息错误,可重新选择.\",\"ServiceTypeList.aspx\");</script>");
        }
    }
    /// <summary>
    /// 绑定数据源
    /// </summary>
    protected void ddlBind()
    {
        ddlmodul.DataSource = DRALEVIA.Configuration.Module.Instance.GetItem("service").ToTable;
        ddlmodul.DataTextField = "CName";
        ddlmodul.DataValueField = "EName";      
        ddlmodul.DataBind();
        // The fixed service entry is inserted ahead of the configured modules, so it is the item
        // selected by default.
        ddlmodul.Items.Insert(0, new ListItem("服务信息", "service"));
    }
    /// <summary>
    /// 插入数据
    /// </summary>
    /// <param name="tbName">服务类别名称</param> 
    private void InsertData(string tbName)
    {
        int num = 0;
        DRALEVIA.Business.ServiceType servertype = new DRALEVIA.Business.ServiceType();
        DRALEVIA.Model.ServiceTypeInfo Servertypeinfo = new DRALEVIA.Model.ServiceTypeInfo();
        Servertypeinfo.ST_Name = tbName.Trim();
        Servertypeinfo.ModuleName = this.ddlmodul.SelectedValue.ToString();
        // Without ST_BID in session, the model keeps its default ST_BID.
        if (Session["ST_BID"] != null)
        {
            Servertypeinfo.ST_BID = long.Parse(Session["ST_BID"].ToString());
        }
        // A missing ST_ID makes the new category top level, with parent 0.
        Servertypeinfo.ST_ParentID = Request.QueryString["ST_ID"] == null ? 0 : Convert.ToInt64(Request.QueryString["ST_ID"]);
        num = servertype.Insert(Servertypeinfo);
        // Only -2 (insert failed) and -1 (a similar sub-category exists) are reported. Other
        // negative results leave error false, so btadd_Click still redirects.
        if (num < 0)
        {
            if (num == -2)
            {
                error = true;
                ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"添加" + tbName + "类别失败,可重新添加.\",\"" + backUrl + "\");</script>");

            }
            else if (num ==-1)
            {
                error = true;
                ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"已有和" + tbName + "雷同服务子类别,请重新添加.\",\"" + backUrl + "\");</script>");
            }
           
        }      
    }
    protected void btadd_Click(object sender, EventArgs e)
    {
       string[] namestr;       
        // Add mode covers both an empty Type and Type 0; any other value is treated as an edit.
        if ("" == XYRequest.GetQueryString("Type") || "0" == XYRequest.GetQueryString("Type"))
        {
            // Full-width commas are turned into ASCII ones so either separator works; for example,
            // "A，B" becomes "A,B" and inserts A, then B.
            string Str = this.tbstname.Text.Trim().Replace("，", ",");
            // The test is > 0, so a comma at the very start does not trigger splitting, and the
            // whole text goes through the single-insert path.
            if (Str.IndexOf(",") > 0)
            {

                namestr = Str.Split(',');
                for (int i = 0; i < namestr.Length; i++)
                {
                    InsertData(namestr[i].Trim());
                    // Stops at the first failure. Names inserted before it stay inserted, and only
                    // one alert is shown, because each alert uses the key "01".
                    if (error == true)
                    {
                        break;
                    }
                }
                if (error == false)
                {
                    Response.Redirect(backUrl);
                }
            }
            else
            {
                InsertData(this.tbstname.Text.Trim());
                if (error == false)
                {
                    Response.Redirect(backUrl);
                }
            }
        }
        else
        {
            //修改
            int i = 0;
            DRALEVIA.Business.ServiceType servertype = new DRALEVIA.Business.ServiceType();
            DRALEVIA.Model.ServiceTypeInfo Servertypeinfo = new DRALEVIA.Model.ServiceTypeInfo();
            Servertypeinfo.ST_Name = this.tbstname.Text;
            Servertypeinfo.ModuleName = this.ddlmodul.SelectedValue.ToString();
            // The id comes from the query, while the BID and parent come from the hidden fields
            // that BindData filled. The record must therefore have been loaded on the first
            // request, or long.Parse gets an empty string.
            Servertypeinfo.ST_ID = long.Parse(Request.QueryString["ST_ID"].ToString());
            Servertypeinfo.ST_BID = long.Parse(this.hdmid.Value.Trim());
            Servertypeinfo.ST_ParentID = long.Parse(this.hdstid.Value.Trim());
            i = servertype.Update(Servertypeinfo);
            // Any non-negative result counts as success.
            if (i >= 0)
            {
                Response.Redirect("ServiceTypeList.aspx");
            }
            else
            {
                ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"编辑指定服务信息类别失败,可重新编辑.\",\"ServiceTypeList.aspx\");</script>");
            }
        }
    }
}
