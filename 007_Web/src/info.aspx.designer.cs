public partial class xymanage_SEO_info
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.DropDownList ddlmoudellist;
    protected global::System.Web.UI.WebControls.TextBox tblisttitle;
    protected global::System.Web.UI.WebControls.TextBox tblistdsp;
    protected global::System.Web.UI.WebControls.TextBox tblistkw;
    protected global::System.Web.UI.WebControls.TextBox tbinfotitle;
    protected global::System.Web.UI.WebControls.TextBox tbinfodsp;
    protected global::System.Web.UI.WebControls.TextBox tbinfokw;
    protected global::System.Web.UI.WebControls.CheckBox cblisttitle;
    protected global::System.Web.UI.WebControls.CheckBox cblistdsp;
    protected global::System.Web.UI.WebControls.CheckBox cblistkw;
    protected global::System.Web.UI.WebControls.CheckBox cbinfotitle;
    protected global::System.Web.UI.WebControls.CheckBox cbinfodsp;
    protected global::System.Web.UI.WebControls.CheckBox cbinfokw;
    protected global::System.Web.UI.WebControls.Button btnset;
}
