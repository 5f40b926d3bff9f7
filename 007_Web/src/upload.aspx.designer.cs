public partial class xymanage_news_upload
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
