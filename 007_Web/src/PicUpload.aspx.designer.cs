public partial class xymanage_basic_PicUpload
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.HtmlControls.HtmlInputFile FileUpload;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdpicid;
    protected global::System.Web.UI.WebControls.Button btadd;
}
