public partial class xymanage_HtmlPageManage_business
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidweburl;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidsuffix;
    protected global::System.Web.UI.WebControls.DropDownList ddlmodule;
    protected global::System.Web.UI.WebControls.DropDownList ddlothermodule;
}
