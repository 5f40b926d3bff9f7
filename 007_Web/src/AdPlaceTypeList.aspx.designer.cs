public partial class xymanage_advertising_AdPlaceTypeList
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl caption;
    protected global::System.Web.UI.WebControls.Button lnkAdd;
    protected global::System.Web.UI.WebControls.Button lnkA;
    protected global::System.Web.UI.WebControls.Button lnkDel;
    protected global::System.Web.UI.WebControls.GridView gvlist;
    protected global::System.Web.UI.WebControls.Label lblMessage;
    protected global::xymanage_UserControl_page page1;
}
