/*
 * Shows, for each generated static index page, whether its file exists under the site root, when
 * it was last written and a link to it, and deletes those files on request. pageinit fills five
 * fixed sections (site, job, brand, company, news) and then binds the module list. The selected
 * module drives htmlDataBind for a sixth, variable section. Each disk path is strMapPath plus a
 * folder and "index." with the configured static suffix, and the public link uses the same folder
 * under webInfo.WebDomain. Each delete handler builds such a path and hands it to DeleteHTML,
 * which removes the file and calls Reload.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;
using DRALEVIA.Configuration;
using DRALEVIA.Core;

/// <summary>
///  描述：html生成管理
/// </summary>
public partial class xymanage_HtmlPageManage_Default : DRALEVIA.Web.BasePage.ManagePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)


        {
            pageinit();
        }
    }
    private void pageinit()
    { 

        //网站首页信息
        lblindexdate.Text = "未生成";
        btnindex.Value = "生成网站首页";
        // Example: with the suffix "html", this checks the mapped root plus "/index.html".
        if (Utils.FileExists(strMapPath + "/index." + webInfo.StaticPageSuffix))
        {
            FileInfo f = new FileInfo(strMapPath + "/index." + webInfo.StaticPageSuffix);
            lblindexdate.Text = f.LastWriteTime.ToString();
            btnindex.Value = "重新生成网站首页";
            hlindex.NavigateUrl = webInfo.WebDomain + "index." + webInfo.StaticPageSuffix;
        }

        //人才首页信息
        lbljobindex.Text = "未生成";
        btnjobindex.Value = "生成人才首页";
        if (Utils.FileExists(strMapPath + "/job/index." + webInfo.StaticPageSuffix))
        {
            FileInfo f = new FileInfo(strMapPath + "/job/index." + webInfo.StaticPageSuffix);
            lbljobindex.Text = f.LastWriteTime.ToString();
            btnjobindex.Value = "重新生成人才首页";
            hljobindex.NavigateUrl = webInfo.WebDomain + "job/index." + webInfo.StaticPageSuffix;
        }

        //品牌首页信息
        lblbrandindex.Text = "未生成";
        btnbrandindex.Value = "生成品牌首页";
        if (Utils.FileExists(strMapPath + "/brand/index." + webInfo.StaticPageSuffix))
        {
            FileInfo f = new FileInfo(strMapPath + "/brand/index." + webInfo.StaticPageSuffix);
            lblbrandindex.Text = f.LastWriteTime.ToString();
            btnbrandindex.Value = "重新生成品牌首页";
            hlbrandindex.NavigateUrl = webInfo.WebDomain + "brand/index." + webInfo.StaticPageSuffix;
        }

        //企业首页信息
        lblcorporationindex.Text = "未生成";
        btncorporationindex.Value = "生成企业首页";
        if (Utils.FileExists(strMapPath + "/company/index." + webInfo.StaticPageSuffix))
        {
            FileInfo f = new FileInfo(strMapPath + "/company/index." + webInfo.StaticPageSuffix);
            lblcorporationindex.Text = f.LastWriteTime.ToString();
            btncorporationindex.Value = "重新生成企业首页";
            hlcorporationindex.NavigateUrl = webInfo.WebDomain + "company/index." + webInfo.StaticPageSuffix;
        }

        //资讯首页信息
        lblnewsindex.Text = "未生成";
        btnnewsindex.Value = "生成资讯首页";
        if (Utils.FileExists(strMapPath + "/news/index." + webInfo.StaticPageSuffix))
        {
            FileInfo f = new FileInfo(strMapPath + "/news/index." + webInfo.StaticPageSuffix);
            lblnewsindex.Text = f.LastWriteTime.ToString();
            btnnewsindex.Value = "重新生成资讯首页";
            hlnewsindex.NavigateUrl = webInfo.WebDomain + "news/index." + webInfo.StaticPageSuffix;

        }

        // The module list shows CName and posts EName. EName is the key later passed to
        // moduleConfig.GetItem to get the folder name SEName.
        DataTable dt = Module.Instance.GetDataTable;
        ddlmodule.DataSource = dt;
        ddlmodule.DataTextField = "CName";
        ddlmodule.DataValueField = "EName";
        ddlmodule.DataBind();
        // This must follow DataBind, because htmlDataBind reads the selected module and needs the
        // list to hold at least one item.
        htmlDataBind();
    }


    /// <summary>
    /// 绑定模块首页的HTML
    /// </summary>
    private void htmlDataBind()
    {
        // Same check as the fixed sections, but the folder is the selected module's SEName, so
        // this runs again whenever the selection changes.
        lblmoduleindex.Text = "未生成";
        btnmodule.Value = "生成" + ddlmodule.SelectedItem.Text + "首页";
        if (Utils.FileExists(strMapPath + "/" + moduleConfig.GetItem(ddlmodule.SelectedValue).SEName + "/index." + webInfo.StaticPageSuffix))
        {
            FileInfo f = new FileInfo(strMapPath + "/" + moduleConfig.GetItem(ddlmodule.SelectedValue).SEName + "/index." + webInfo.StaticPageSuffix);
            lblmoduleindex.Text = f.LastWriteTime.ToString();
            btnmodule.Value = "重新生成" + ddlmodule.SelectedItem.Text + "首页";
            hlmodule.NavigateUrl = webInfo.WebDomain + moduleConfig.GetItem(ddlmodule.SelectedValue).SEName + "/index." + webInfo.StaticPageSuffix;
        }
        // The module button's click calls the client-side createindex with the module's folder
        // name.
        btnmodule.Attributes.Add("onclick", "javascript:createindex('" + moduleConfig.GetItem(ddlmodule.SelectedValue).SEName + "');");
    }

    /// <summary>
    /// Maps "../../", two folder levels above this page, as the base for every file path here.
    /// </summary>
    private string strMapPath { get { return Page.Server.MapPath("../../"); } }

    protected void ddlmodule_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Rebinds only the module section, and the five fixed sections keep what was rendered on
        // the first load.
        htmlDataBind();
    }

    private void DeleteHTML(string filePath)
    {
        // Callers pass web-style paths starting with "/", and the slashes become the platform
        // separator before the mapped root is prepended. A missing file is skipped, and Reload
        // still runs.
        if (Utils.FileExists(strMapPath + filePath.Replace('/', Path.DirectorySeparatorChar)))
        {
            File.Delete(strMapPath + filePath.Replace('/', Path.DirectorySeparatorChar));
        }
        Reload();
    }

    protected void btnDelDef_Click(object sender, EventArgs e)
    {
        DeleteHTML("/index." + webInfo.StaticPageSuffix);
    }
    protected void btndelmodule_Click(object sender, EventArgs e)
    {
        // Uses the currently selected module's folder, so the file removed is the one whose status
        // is on screen.
        DeleteHTML("/" + moduleConfig.GetItem(ddlmodule.SelectedValue).SEName + "/index." + webInfo.StaticPageSuffix);
    }
    protected void btndelCom_Click(object sender, EventArgs e)
    {
        DeleteHTML("/company/index." + webInfo.StaticPageSuffix);
    }
    protected void btndelnews_Click(object sender, EventArgs e)
    {
        DeleteHTML("/news/index." + webInfo.StaticPageSuffix);
    }
    protected void btndeljob_Click(object sender, EventArgs e)
    {
        DeleteHTML("/job/index." + webInfo.StaticPageSuffix);
    }
    protected void btndelbrand_Click(object sender, EventArgs e)
    {

        DeleteHTML("/brand/index." + webInfo.StaticPageSuffix);
    }
}
