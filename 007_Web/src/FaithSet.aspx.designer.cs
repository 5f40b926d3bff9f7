public partial class xymanage_basic_FaithSet
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.TextBox gfaith;
    protected global::System.Web.UI.WebControls.TextBox gfaithuu;
    protected global::System.Web.UI.WebControls.TextBox gerrfaith;
    protected global::System.Web.UI.WebControls.TextBox gerrfaithuu;
    protected global::System.Web.UI.WebControls.TextBox hfaith;
    protected global::System.Web.UI.WebControls.TextBox hfaithuu;
    protected global::System.Web.UI.WebControls.TextBox herrfaith;
    protected global::System.Web.UI.WebControls.TextBox herrfaithuu;
    protected global::System.Web.UI.WebControls.TextBox userfaith;
    protected global::System.Web.UI.WebControls.TextBox userfaithuu;
    protected global::System.Web.UI.WebControls.TextBox usererrfaith;
    protected global::System.Web.UI.WebControls.TextBox usererrfaithuu;
    protected global::System.Web.UI.WebControls.TextBox businessfaith;
    protected global::System.Web.UI.WebControls.TextBox businessfaithuu;
    protected global::System.Web.UI.WebControls.TextBox businesserrfaith;
    protected global::System.Web.UI.WebControls.TextBox businesserrfaithuu;
    protected global::System.Web.UI.WebControls.TextBox gmark;
    protected global::System.Web.UI.WebControls.TextBox hmark;
    protected global::System.Web.UI.WebControls.TextBox usermark;
    protected global::System.Web.UI.WebControls.TextBox bussinessmark;
    protected global::System.Web.UI.WebControls.TextBox tbbase;
    protected global::System.Web.UI.WebControls.TextBox tbhot;
    protected global::System.Web.UI.WebControls.TextBox tblicence;
    protected global::System.Web.UI.WebControls.TextBox tbcertificate;
    protected global::System.Web.UI.WebControls.Button btnok;
}
