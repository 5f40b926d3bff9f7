public partial class xymanage_HtmlPageManage_set
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.RadioButton rbindexyes;
    protected global::System.Web.UI.WebControls.RadioButton rbindexno;
    protected global::System.Web.UI.WebControls.TextBox tbindex;
    protected global::System.Web.UI.WebControls.RadioButton rbsupplyyes;
    protected global::System.Web.UI.WebControls.RadioButton rbsupplyno;
    protected global::System.Web.UI.WebControls.TextBox tbsupply;
    protected global::System.Web.UI.WebControls.RadioButton rbdemandyes;
    protected global::System.Web.UI.WebControls.RadioButton rbdemandno;
    protected global::System.Web.UI.WebControls.TextBox tbdemand;
    protected global::System.Web.UI.WebControls.RadioButton rbbusinessyes;
    protected global::System.Web.UI.WebControls.RadioButton rbbusinessno;
    protected global::System.Web.UI.WebControls.TextBox tbbusiness;
    protected global::System.Web.UI.WebControls.RadioButton rbengageyes;
    protected global::System.Web.UI.WebControls.RadioButton rbengageno;
    protected global::System.Web.UI.WebControls.TextBox tbengage;
    protected global::System.Web.UI.WebControls.RadioButton rbcorporationyes;
    protected global::System.Web.UI.WebControls.RadioButton rbcorporationno;
    protected global::System.Web.UI.WebControls.TextBox tbcorporation;
    protected global::System.Web.UI.WebControls.RadioButton rbaddressyes;
    protected global::System.Web.UI.WebControls.RadioButton rbaddressno;
    protected global::System.Web.UI.WebControls.TextBox tbaddress;
    protected global::System.Web.UI.WebControls.Button btnok;
}
