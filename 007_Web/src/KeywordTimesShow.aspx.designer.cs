public partial class xymanage_KeyWord_KeywordTimesShow
{
    protected global::System.Web.UI.HtmlControls.HtmlInputButton btnback;
    protected global::System.Web.UI.WebControls.Label lbtitle;
    protected global::System.Web.UI.WebControls.Label lbkiname;
    protected global::System.Web.UI.WebControls.Label lbbaseprice;
    protected global::System.Web.UI.WebControls.Label lbbegintime;
    protected global::System.Web.UI.WebControls.Label lbendtime;
    protected global::System.Web.UI.WebControls.Label lbaddmax;
    protected global::System.Web.UI.WebControls.Label lbaddmin;
    protected global::System.Web.UI.WebControls.Label lbendprice;
    protected global::System.Web.UI.WebControls.Label lbuse1;
    protected global::System.Web.UI.WebControls.Label lbuse2;
    protected global::System.Web.UI.WebControls.Label lbuse3;
    protected global::System.Web.UI.WebControls.Label lbputtime;
    protected global::System.Web.UI.WebControls.Label lbputendtime;
    protected global::System.Web.UI.WebControls.Label lbestate;
    protected global::System.Web.UI.WebControls.HyperLink HL;
}
