public partial class xymanage_advertising_AdPlaceType
{
    protected global::System.Web.UI.WebControls.Button btadd;
    protected global::System.Web.UI.WebControls.TextBox tbpadtypename;
    protected global::System.Web.UI.WebControls.TextBox tbadtypename;
    protected global::System.Web.UI.WebControls.TextBox tbadtypeexp;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden adtypeid;
    protected global::System.Web.UI.HtmlControls.HtmlInputButton btcancoo;
}
