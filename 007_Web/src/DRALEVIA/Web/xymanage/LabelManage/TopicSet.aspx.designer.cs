namespace DRALEVIA.Web.xymanage.LabelManage
{
    public partial class TopicSet
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.HyperLink hlbase;
        protected global::System.Web.UI.WebControls.HyperLink hlpage;
        protected global::System.Web.UI.WebControls.DropDownList ddlTopicClass;
        protected global::System.Web.UI.WebControls.TextBox tbnum;
        protected global::System.Web.UI.WebControls.TextBox tbtitlenum;
        protected global::System.Web.UI.WebControls.TextBox tbclicknum;
        protected global::System.Web.UI.WebControls.DropDownList ddlorderColumuName;
        protected global::System.Web.UI.WebControls.DropDownList ddlorder;
        protected global::System.Web.UI.WebControls.DropDownList ddldatetype;
        protected global::System.Web.UI.WebControls.DropDownList ddlCommend;
        protected global::System.Web.UI.WebControls.DropDownList ddlimg;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.WebControls.TextBox tbpagenum;
        protected global::System.Web.UI.WebControls.TextBox tbpagetitlenum;
        protected global::System.Web.UI.WebControls.DropDownList ddlpageorder;
        protected global::System.Web.UI.WebControls.DropDownList ddlpagedesc;
        protected global::System.Web.UI.WebControls.DropDownList ddlpagedatetype;
        protected global::System.Web.UI.WebControls.Button Button3;
    }
}
