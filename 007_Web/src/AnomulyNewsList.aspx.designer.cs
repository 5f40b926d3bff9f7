public partial class xymanage_news_AnomulyNewsList
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.GridView gvlist;
    protected global::System.Web.UI.WebControls.Label lblMessage;
    protected global::System.Web.UI.WebControls.Button lnkDel;
    protected global::xymanage_UserControl_page page1;
}
