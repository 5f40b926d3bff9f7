/*
 * Lets an administrator build an address-list label definition from form choices and hands it to
 * the parent frame through script. Page_Load turns off output caching and runs the permission
 * check on every request. On the first request only, it also attaches the client-side validator
 * and fills the sort-column list. Button1_Click joins the fixed header and each setting into one
 * string with Utils.LableSet, then escapes it with ScriptString. It then emits a script block that
 * passes the string to parent.setLabelValue.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DRALEVIA.Core;
using DRALEVIA.Web.BasePage;

public class xymanage_LabelManage_AddressSet : ManagePage
{
    protected HtmlForm form1;
    protected TextBox tbnum;
    protected TextBox tbtitlenum;
    protected TextBox tbclicknum;
    protected DropDownList ddlorderColumuName;
    protected DropDownList ddlorder;
    protected DropDownList ddlLabelStyle;
    protected Button Button1;

    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Buffer = true;   //页面可缓冲输出
        Response.ExpiresAbsolute = DateTime.Now.AddSeconds(-1);  //将当期缓存设为立即过期 
        Response.Expires = 0;//将有效期设为0 
        Response.CacheControl = "no-cache";  //将缓存方式设为代理服务器和客户端都不缓存

        // Runs before the IsPostBack branch, so the check applies to the button postback as well
        // as to the first view.
        CheckUserState("b_Label");
        if (!IsPostBack)
        {
            // When labelvalidate returns false, the onclick handler returns false and the browser
            // does not post the form back.
            Button1.Attributes.Add("onclick", "javascript:return labelvalidate(6);");
            // These items are added only on the first request; on postback the list is expected to
            // come back from view state, and adding it again would duplicate entries.
            ddlorderColumuName.Items.Add(new ListItem("自动编号", "U_ID"));
            ddlorderColumuName.Items.Add(new ListItem("发布时间", "U_RegDate"));
            ddlorderColumuName.Items.Add(new ListItem("点击次数", "U_ClickNum"));
        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        string LabelValue = "";
        // The label-type header uses LabelPrefix without its last character, and Substring(1)
        // drops the first character of that pair's output, so the string starts differently from
        // the setting pairs that follow.
        LabelValue += Utils.LableSet(Function.LabelPrefix.Remove(Function.LabelPrefix.Length - 1, 1), "AddressList").Substring(1);
        LabelValue += Utils.LableSet("调用数量", tbnum.Text.Trim());
        LabelValue += Utils.LableSet("企业名称字数", tbtitlenum.Text.Trim());
        LabelValue += Utils.LableSet("点击次数", tbclicknum.Text.Trim());
        LabelValue += Utils.LableSet("排序字段", ddlorderColumuName.SelectedValue);
        LabelValue += Utils.LableSet("排序方式", ddlorder.SelectedValue);
        LabelValue += Utils.LableSet("标签样式", ddlLabelStyle.SelectedValue);
        // Escaping must happen after the whole string is built, because it is placed inside a
        // double-quoted script literal below.
        LabelValue = ScriptString(LabelValue);
        ClientScript.RegisterClientScriptBlock(this.GetType(), "", "<script type=\"text/javascript\">parent.setLabelValue(\"" + LabelValue + "\");//window.returnValue=\"" + LabelValue + "\"; window.close();</script>");
    }
    private static string ScriptString(string value)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        foreach (char c in value ?? "")
        {
            if (c == '\\' || c == '"' || c == '\'' || c == '<' || c == '>' || c == '&' || c < ' ' || c == '\u2028' || c == '\u2029')
                sb.AppendFormat("\\u{0:x4}", (int)c);
            else
                sb.Append(c);
        }
        return sb.ToString();
    }
}
