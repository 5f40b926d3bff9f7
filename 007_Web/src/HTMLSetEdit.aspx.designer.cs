/// <summary>
/// xymanage/HtmlPageManage/HTMLSetEdit.aspx 中代码使用的控件
/// </summary>
public partial class xymanage_HtmlPageManage_HTMLSetEdit
{
    protected global::System.Web.UI.WebControls.TextBox tbname, tbpath, tbpattern, tbpage, tbquerystring;
}
