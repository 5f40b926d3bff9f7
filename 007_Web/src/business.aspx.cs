/*
 * Admin page for static-page settings. On the first request, after CheckUserState, it wires client
 * onchange handlers to two dropdowns and binds ddlmodule to the configured modules, showing CName
 * with EName as the value. It also copies the site domain and suffix into hidden fields.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using DRALEVIA.Configuration;

public partial class xymanage_HtmlPageManage_business : DRALEVIA.Web.BasePage.ManagePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        CheckUserState("b_HTMLPageSet");
        if (!IsPostBack)
        {
            ddlothermodule.Attributes.Add("onchange", "selectothermodlue(this);");  
            ddlmodule.Attributes.Add("onchange","selecthtmlmodule(this);");

            ddlmodule.DataSource = DRALEVIA.Configuration.Module.Instance.GetDataTable;
            ddlmodule.DataTextField = "CName";
            ddlmodule.DataValueField = "EName";
            ddlmodule.DataBind();

            hidweburl.Value = WebInfo.Instance.WebDomain;
            hidsuffix.Value = WebInfo.Instance.WebSuffix;
        }
    }
}
