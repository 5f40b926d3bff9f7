/*
 * Admin form that loads and saves one IndexSEO record per module. The first load fills the module
 * list and loads the record for the selected entry, and changing the selection loads that module's
 * record again. The record id is kept in view state through SI_ID; btnset_Click inserts when it is
 * 0 and updates otherwise.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DRALEVIA.Web.BasePage;
using DRALEVIA.Model;
using DRALEVIA.Business;
using DRALEVIA.Configuration;
public class xymanage_SEO_Default : ManagePage
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected DropDownList ddl;
    protected TextBox tbtitle;
    protected TextBox tbdsp;
    protected TextBox tbkw;
    protected RadioButton rbisuse;
    protected RadioButton rbuse;
    protected System.Web.UI.HtmlControls.HtmlInputHidden NavValue;
    protected Button btnset;

    protected void Page_Load(object sender, EventArgs e)
    {
        CheckUserState("b_IndexSEO");
        if (!IsPostBack)
        {
            ddlBindData();
            pageinit();
        }
    }
    /// <summary>
    /// 类别绑定
    /// </summary>
    protected void ddlBindData()
    {
        System.Data.DataTable dt = DRALEVIA.Configuration.Module.Instance.GetDataTable;
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            ddl.Items.Add(new ListItem(dt.Rows[i]["CName"].ToString(), dt.Rows[i]["EName"].ToString()));
        }
        // The five fixed entries go in at the top with negative values, after the configured
        // modules were added. The first load therefore selects the -5 entry, and pageinit loads
        // that record.
        ddl.Items.Insert(0, new ListItem("网站首页设置", "-5"));
        ddl.Items.Insert(1, new ListItem("品牌设置", "-4"));
        ddl.Items.Insert(2, new ListItem("企业设置", "-3"));
        ddl.Items.Insert(3, new ListItem("资讯设置", "-2"));
        ddl.Items.Insert(4, new ListItem("人才设置", "-1"));
    }

    private void pageinit()
    {
        string module = ddl.SelectedValue.ToString();
        IndexSEOInfo model = new IndexSEOInfo();
        IndexSEO bll = new IndexSEO();
        // GetItem is keyed by the list value, e.g. "-5" or a module EName.
        model = bll.GetItem(module);
        if (model != null)
        {
            // Stores the record id for the save button. The else branch sets 0, meaning no record
            // yet, so saving inserts.
            SI_ID = model.IS_ID;
            tbdsp.Text = model.IS_DSP;
            tbkw.Text = model.IS_KW;
            tbtitle.Text = model.IS_Title;
            ddl.SelectedValue = model.ModuleName.ToString();
            // rbisuse is checked when IS_Robots is true, and rbuse otherwise; a missing record
            // clears both.
            if (model.IS_Robots)
            {
                rbuse.Checked = false;
                rbisuse.Checked = true;
            }
            else
            {
                rbisuse.Checked = false;
                rbuse.Checked = true;
            }
            NavValue.Value = model.IS_Nav;
        }
        else
        {
            tbtitle.Text = "";
            tbdsp.Text = "";
            tbkw.Text = "";
            rbisuse.Checked = false;
            rbuse.Checked = false;
            NavValue.Value = "";
            SI_ID = 0;
        }
    }
    /// <summary>
    /// Kept in ViewState so the id survives the postback of the save click; with nothing stored it
    /// reads 0.
    /// </summary>
    private int SI_ID
    {
        get
        {
            if (ViewState["SI_ID"] != null)
            {
                return Convert.ToInt32(ViewState["SI_ID"].ToString());
            }
            else
            {
                return 0;
            }
        }
        set
        {

            ViewState["SI_ID"] = value;

        }

    }
    /// <summary>
    /// 设置按钮
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnset_Click(object sender, EventArgs e)
    {
        IndexSEOInfo model = new IndexSEOInfo();
        IndexSEO bll = new IndexSEO();
        model.IS_DSP = tbdsp.Text.Trim();
        model.IS_KW = tbkw.Text.Trim();
        model.IS_Nav = NavValue.Value.Trim().Length > 0 ? NavValue.Value.Trim() : "";
        model.IS_Robots = rbisuse.Checked ? true : false;
        model.IS_Title = tbtitle.Text.Trim();
        model.ModuleName = ddl.SelectedValue.ToString();
        int i = 0;
        // SI_ID 0 means pageinit found no record for the module, so a new one is inserted.
        // Otherwise IS_ID is set so Update targets the loaded record.
        if (SI_ID == 0)
        {
            i = bll.Insert(model);

        }
        else
        {
            model.IS_ID = SI_ID;
            i = bll.Update(model);
        }
        // Only a negative result counts as failure; both alerts send the user to ../index.aspx.
        if (i < 0)
        {
            ClientScript.RegisterClientScriptBlock(GetType(), "", "<script>alertmsg(\"设置失败！\",\"../index.aspx\");</script>");
        }
        else
        {
            ClientScript.RegisterClientScriptBlock(GetType(), "", "<script>alertmsg(\"设置成功！\",\"../index.aspx\");</script>");
        }
    }
    protected void ddl_SelectedIndexChanged(object sender, EventArgs e)
    {
        pageinit();
    }
}
