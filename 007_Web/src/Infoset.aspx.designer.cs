public partial class xymanage_LabelManage_Infoset
{
    protected global::System.Web.UI.WebControls.DropDownList ddltype;
    protected global::System.Web.UI.WebControls.TextBox tbnum;
    protected global::System.Web.UI.WebControls.TextBox tbtitlenum;
    protected global::System.Web.UI.WebControls.TextBox tbcorporationNum;
    protected global::System.Web.UI.WebControls.TextBox tbclicknum;
    protected global::System.Web.UI.WebControls.DropDownList ddlorderColumuName;
    protected global::System.Web.UI.WebControls.DropDownList ddlorder;
    protected global::System.Web.UI.WebControls.DropDownList ddllinktype;
    protected global::System.Web.UI.WebControls.DropDownList ddlLabelStyle;
}
