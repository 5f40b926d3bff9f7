public partial class xymanage_KeyWord_KeywordTimesInfo
{
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden kttype;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden keywordid;
    protected global::System.Web.UI.WebControls.Button btadd;
    protected global::System.Web.UI.HtmlControls.HtmlInputButton btcancel;
    protected global::System.Web.UI.WebControls.TextBox tbkwtitle;
    protected global::System.Web.UI.WebControls.TextBox tbbaseprice;
    protected global::System.Web.UI.WebControls.TextBox tbaddmax;
    protected global::System.Web.UI.WebControls.TextBox tbaddmin;
    protected global::System.Web.UI.WebControls.TextBox tbfiexdprice;
    protected global::System.Web.UI.HtmlControls.HtmlInputText begintime;
    protected global::System.Web.UI.HtmlControls.HtmlInputText endtime;
    protected global::System.Web.UI.HtmlControls.HtmlInputText puttime;
    protected global::System.Web.UI.HtmlControls.HtmlInputText putendtime;
}
