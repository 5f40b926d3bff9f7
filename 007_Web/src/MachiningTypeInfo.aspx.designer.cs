public partial class xymanage_Demand_MachiningTypeInfo
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.TextBox tbmtname;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdbid;
    protected global::System.Web.UI.WebControls.Label lbremark;
    protected global::System.Web.UI.WebControls.TextBox tbpmtname;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdmtid;
    protected global::System.Web.UI.WebControls.DropDownList ddlmodul;
    protected global::System.Web.UI.WebControls.Button btadd;
}
