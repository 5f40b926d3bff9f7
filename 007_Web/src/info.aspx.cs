/*
 * Edits the SEO settings for each site module. Each module has a list-page and a detail-page
 * title, description and keyword text, and each text has a matching flag. The dropdown holds the
 * modules from Module.Instance plus three fixed entries at the top, and its selected value is the
 * key for loading and saving. BindData loads the record for that key and keeps its SO_ID in
 * ViewState. btnset_Click then inserts when SO_ID is 0 and updates otherwise, logging either
 * outcome. Changing the selection reloads the form for the new module.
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
using SEOInfo = DRALEVIA.Business.SEOInfo;

public partial class xymanage_SEO_info : ManagePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
            // Access check for the b_IndexSEO right; it runs on every request.
            CheckUserState("b_IndexSEO");
        if (!IsPostBack)
        {
            // The dropdown must be filled before BindData, because BindData reads its selected
            // value.
            ddlBindData();
            BindData();
        }
    }

    /// <summary>
    /// 绑定模块
    /// </summary>
    protected void ddlBindData()
    {

        DataTable dt = Module.Instance.GetDataTable;
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            // Each module shows its CName as the text and uses its EName as the stored key.
            ddlmoudellist.Items.Add(new ListItem(dt.Rows[i]["CName"].ToString(), dt.Rows[i]["EName"].ToString()));
        }
        // These are inserted after the loop at positions 0 to 2, so they come before the modules.
        // Their values are negative (-4, -3, -1), and "-4" is selected on first load.
        ddlmoudellist.Items.Insert(0, new ListItem("品牌设置", "-4"));    
        ddlmoudellist.Items.Insert(1, new ListItem("企业设置", "-3"));
        ddlmoudellist.Items.Insert(2, new ListItem("人才设置", "-1"));

    }

    /// <summary>
    /// 绑定数据
    /// </summary>
    private void BindData()
    {
        SEOInfo bll = new SEOInfo();
        string modulename = ddlmoudellist.SelectedValue;
        // The record is looked up by the selected key; null means no record exists yet.
        SEOInfoInfo mode = bll.GetItem(modulename);
        if (!object.Equals(null, mode))
        {
            // Kept in ViewState so that the save postback knows whether to update this row.
            SO_ID = mode.SO_ID;
            //绑定下拉列表模块名
            ddlmoudellist.SelectedValue = mode.ModuleName.ToString();
            //绑定列表标题
            tblisttitle.Text = mode.SO_ListTitle;
            // This branch only ever checks boxes. A false flag leaves each box as it was before
            // the load.
            if (mode.SO_ListTitleIsMaching)
            {
                cblisttitle.Checked = true;
            }
            tblistdsp.Text = mode.SO_ListDSP;
            if (mode.SO_ListDSPIsMaching)
            {
                cblistdsp.Checked = true;
            }
            tblistkw.Text = mode.SO_ListKW;
            if (mode.SO_ListKWIsMaching)
            {
                cblistkw.Checked = true;
            }

            tbinfotitle.Text = mode.SO_InfoTitle;
            if (mode.SO_InfoTitleIsMaching)
            {
                cbinfotitle.Checked = true;
            }
            tbinfodsp.Text = mode.SO_InfoDSP;
            if (mode.SO_InfoDSPIsMaching)
            {
                cbinfodsp.Checked = true;
            }
            tbinfokw.Text = mode.SO_InfoKW;
            if (mode.SO_InfoKWIsMaching)
            {
                cbinfokw.Checked = true;
            }
        }
        else
        {
            tblisttitle.Text = "";
            tblistdsp.Text = "";
            tblistkw.Text = "";
            tbinfotitle.Text = "";
            tbinfodsp.Text = "";
            tbinfokw.Text = "";
            cblisttitle.Checked = false;
            cblistdsp.Checked = false;
            cblistkw.Checked = false;
            cbinfotitle.Checked = false;
            cbinfodsp.Checked = false;
            cbinfokw.Checked = false;
            // No record yet, so the next save inserts a new one.
            SO_ID = 0;

        }

    }

    protected void btnset_Click(object sender, EventArgs e)
    {
        SEOInfoInfo mode = new SEOInfoInfo();
        SEOInfo bll = new SEOInfo();
        // The save key is whatever is selected in the dropdown when Save is pressed.
        mode.ModuleName = ddlmoudellist.SelectedValue;
        mode.SO_ListTitle = tblisttitle.Text.Trim();
        if (cblisttitle.Checked)
        {
            mode.SO_ListTitleIsMaching = true;
        }
        else
        {
            mode.SO_ListTitleIsMaching = false;
        }
        mode.SO_ListDSP = tblistdsp.Text.Trim();
        if (cblistdsp.Checked)
        {
            mode.SO_ListDSPIsMaching = true;
        }
        else
        {
            mode.SO_ListDSPIsMaching = false;
        }
        mode.SO_ListKW = tblistkw.Text.Trim();
        if (cblistkw.Checked)
        {
            mode.SO_ListKWIsMaching = true;
        }
        else
        {
            mode.SO_ListKWIsMaching = false;
        }
        mode.SO_InfoTitle = tbinfotitle.Text.Trim();
        if (cbinfotitle.Checked)
        {
            mode.SO_InfoTitleIsMaching = true;
        }
        else
        {
            mode.SO_InfoTitleIsMaching = false;
        }
        mode.SO_InfoDSP = tbinfodsp.Text.Trim();
        if (cbinfodsp.Checked)
        {
            mode.SO_InfoDSPIsMaching = true;
        }
        else
        {
            mode.SO_InfoDSPIsMaching = false;
        }
        mode.SO_InfoKW = tbinfokw.Text.Trim();
        if (cbinfokw.Checked)
        {
            mode.SO_InfoKWIsMaching = true;
        }
        else
        {
            mode.SO_InfoKWIsMaching = false;
        }
        int result = 0;
        Log l = new Log();
        LogInfo il = new LogInfo();
        // SO_ID is read from ViewState and was set by the last BindData for the module shown.
        if (SO_ID == 0)
        {
            result = bll.Insert(mode);
        }
        else
        {
            mode.SO_ID = SO_ID;
            result=bll.Update(mode);
        }
        // A negative result counts as failure. Both outcomes write a log entry and redirect to
        // ../index.aspx.
        if (result<0)
        {
            il.L_Title = "SEO信息管理";
            il.L_Content = "设置SEO信息失败";
            il.L_MF = "系统信息设置";
            // Needs Session["UM_ID"] to be present. An empty value leaves the log entry without a
            // user id.
            if (Session["UM_ID"].ToString() != "")
            {
                il.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
            }
            l.Insert(il);
            ClientScript.RegisterClientScriptBlock(this.GetType(), "", "<script>alertmsg(\"SEO详细设置失败！\",\"../index.aspx\");</script>");
        }
        else
        {
            il.L_Title = "SEO信息管理";
            il.L_Content = "设置SEO信息成功";
            il.L_MF = "系统信息设置";
            if (Session["UM_ID"].ToString() != "")
            {
                il.UM_ID = Convert.ToInt32(Session["UM_ID"].ToString());
            }
            l.Insert(il);
            ClientScript.RegisterClientScriptBlock(this.GetType(), "", "<script>alertmsg(\"SEO详细设置成功！\",\"../index.aspx\");</script>");
        }
    }

    /// <summary>
    /// Returns 0 when nothing was stored yet, which btnset_Click treats as "insert".
    /// </summary>
    private int SO_ID
    {
        get
        {
            if (this.ViewState["SO_ID"] != null)
            {
                return Convert.ToInt32(this.ViewState["SO_ID"].ToString());
            }
            else
            {
                return 0;
            }
        }
        set { this.ViewState["SO_ID"] = value;}

    }
    /// <summary>
    /// Reloads the fields for the newly selected module and replaces the SO_ID held in ViewState.
    /// </summary>
    public void ddlmoudellist_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindData();
    }
}
