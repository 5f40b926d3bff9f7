public partial class xymanage_KeyWord_KeywordList
{
    protected global::xymanage_UserControl_page Page1;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden KIID;
    protected global::System.Web.UI.HtmlControls.HtmlInputButton btadd;
    protected global::System.Web.UI.WebControls.Button btnupdate;
    protected global::System.Web.UI.WebControls.Button btndelete;
    protected global::System.Web.UI.WebControls.TextBox tbname;
    protected global::System.Web.UI.WebControls.TextBox tbupdate;
    protected global::System.Web.UI.WebControls.GridView gvlist;
    protected global::System.Web.UI.WebControls.Label lblMessage;
}
