/*
 * Builds label definition strings for topic lists and passes them to the parent window. On first
 * load it fills the sort-field and topic-class dropdowns. Each button handler concatenates
 * LableSet fragments taken from the form controls, JavaScript-encodes the result and hands it to
 * parent.setLabelValue. Button1 produces a TopicList label with class, count, title length,
 * clicks, sort, date, recommend and thumbnail settings. Button3 produces a TopicPageList label
 * with only count, title length, sort and date settings.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace DRALEVIA.Web.xymanage.LabelManage
{
    public partial class TopicSet : DRALEVIA.Web.BasePage.ManagePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                InitPage();
            }
        }


        private void InitPage()
        {
            // Both sort dropdowns get the same three choices, and their values ID, AddTime and
            // ShowNum go into the label as the sort field.
            ddlorderColumuName.Items.Add(new ListItem("专题编号", "ID"));
            ddlorderColumuName.Items.Add(new ListItem("发布时间", "AddTime"));
            ddlorderColumuName.Items.Add(new ListItem("浏览次数", "ShowNum"));

            ddlpageorder.Items.Add(new ListItem("专题编号", "ID"));
            ddlpageorder.Items.Add(new ListItem("发布时间", "AddTime"));
            ddlpageorder.Items.Add(new ListItem("浏览次数", "ShowNum"));


            // Fetched with two empty arguments; a null or empty table leaves the class list
            // holding only the placeholder.
            DataTable dTable = new DRALEVIA.Business.TopicClass().GetDataTable("", "");

            if (dTable != null && dTable.Rows.Count > 0)
            {
                ddlTopicClass.DataSource = dTable;
                ddlTopicClass.DataTextField = "Name";
                ddlTopicClass.DataValueField = "ID";
                ddlTopicClass.DataBind();
            }
            // The placeholder is inserted after binding so it always sits at index 0 with an empty
            // value, and an unpicked class puts an empty value into the label.
            ddlTopicClass.Items.Insert(0, new ListItem("请选择", ""));
        }


        protected void Button1_Click(object sender, EventArgs e)
        {
            string str = "";
            // The label name is LabelPrefix without its last character, and Substring(1) removes
            // the first character of only this first fragment; later fragments keep theirs.
            str += DRALEVIA.Core.Utils.LableSet(DRALEVIA.Core.Function.LabelPrefix.Remove(DRALEVIA.Core.Function.LabelPrefix.Length - 1, 1), "TopicList")
                             .Substring(1);
            str += DRALEVIA.Core.Utils.LableSet("信息类别", ddlTopicClass.SelectedValue);
            str += DRALEVIA.Core.Utils.LableSet("调用数量", tbnum.Text.Trim());
            str += DRALEVIA.Core.Utils.LableSet("标题字数", tbtitlenum.Text.Trim());
            str += DRALEVIA.Core.Utils.LableSet("点击次数", tbclicknum.Text.Trim());
            str += DRALEVIA.Core.Utils.LableSet("排序字段", ddlorderColumuName.SelectedValue);
            str += DRALEVIA.Core.Utils.LableSet("排序方式", ddlorder.SelectedValue);
            str += DRALEVIA.Core.Utils.LableSet("日期格式", ddldatetype.SelectedValue);
            str += DRALEVIA.Core.Utils.LableSet("是否推荐", ddlCommend.SelectedValue);
            str += DRALEVIA.Core.Utils.LableSet("是否显示缩略图", ddlimg.SelectedValue);
            // Encoding escapes quotes, backslashes and similar characters so the string can sit
            // inside the double-quoted JavaScript literal below.
            str = HttpUtility.JavaScriptStringEncode(str);
            this.ClientScript.RegisterClientScriptBlock(this.GetType(), "", "<script type=\"text/javascript\">parent.setLabelValue(" + "\"" + str + "\"" + ");//window.returnValue=\"" + str + "\"; window.close();</script>");
        }

        protected void Button3_Click(object sender, EventArgs e)
        {
            string str = "";
            // Same construction as Button1_Click, but for the paged topic label, reading the
            // tbpage and ddlpage controls.
            str += DRALEVIA.Core.Utils.LableSet(DRALEVIA.Core.Function.LabelPrefix.Remove(DRALEVIA.Core.Function.LabelPrefix.Length - 1, 1), "TopicPageList")
                            .Substring(1);
            str += DRALEVIA.Core.Utils.LableSet("调用数量", tbpagenum.Text.Trim());
            str += DRALEVIA.Core.Utils.LableSet("标题字数", tbpagetitlenum.Text.Trim());
            str += DRALEVIA.Core.Utils.LableSet("排序字段", ddlpageorder.SelectedValue);
            str += DRALEVIA.Core.Utils.LableSet("排序方式", ddlpagedesc.SelectedValue);
            str += DRALEVIA.Core.Utils.LableSet("日期格式", ddlpagedatetype.SelectedValue);
            str = HttpUtility.JavaScriptStringEncode(str);
            this.ClientScript.RegisterClientScriptBlock(this.GetType(), "", "<script type=\"text/javascript\">parent.setLabelValue(" + "\"" + str + "\"" + ");//window.returnValue=\"" + str + "\"; window.close();</script>");

        }
    }
}
