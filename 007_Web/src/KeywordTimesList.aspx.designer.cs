public partial class xymanage_KeyWord_KeywordTimesList
{
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

    protected global::System.Web.UI.HtmlControls.HtmlForm form2;

    protected global::System.Web.UI.WebControls.Button lnkAdd;

    protected global::System.Web.UI.WebControls.DropDownList ddlSort;

    protected global::System.Web.UI.WebControls.GridView gvlist;

    protected global::System.Web.UI.WebControls.Label lblMessage;

    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox chkAll;

    protected global::System.Web.UI.WebControls.Button lnkDel;

    protected global::xymanage_UserControl_page page1;
}
