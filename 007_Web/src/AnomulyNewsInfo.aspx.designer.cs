public partial class xymanage_news_AnomulyNewsInfo
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl caption;
    protected global::System.Web.UI.HtmlControls.HtmlTable MostlyTable;
    protected global::System.Web.UI.HtmlControls.HtmlTableCell td1;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden addtable;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden anomulynewscolor;
    protected global::System.Web.UI.WebControls.Button btok;
    protected global::System.Web.UI.HtmlControls.HtmlInputButton btcancel;
}
