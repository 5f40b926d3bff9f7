public partial class xymanage_KeyWord_UsercontestTimesInfo
{
    protected global::System.Web.UI.HtmlControls.HtmlInputButton btnback;
    protected global::xymanage_UserControl_page page1;
    protected global::System.Web.UI.WebControls.GridView gvlist;
    protected global::System.Web.UI.WebControls.Label lblMessage;
}
