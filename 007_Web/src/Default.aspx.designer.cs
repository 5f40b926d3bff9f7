/// <summary>
/// xymanage/HtmlPageManage/Default.aspx 中代码使用的控件
/// </summary>
public partial class xymanage_HtmlPageManage_Default
{
    protected global::System.Web.UI.WebControls.Label lblindexdate, lbljobindex, lblbrandindex, lblcorporationindex, lblnewsindex, lblmoduleindex;
    protected global::System.Web.UI.HtmlControls.HtmlInputButton btnindex, btnjobindex, btnbrandindex, btncorporationindex, btnnewsindex, btnmodule;
    protected global::System.Web.UI.WebControls.HyperLink hlindex, hljobindex, hlbrandindex, hlcorporationindex, hlnewsindex, hlmodule;
    protected global::System.Web.UI.WebControls.DropDownList ddlmodule;
}
