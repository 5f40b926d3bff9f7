/*
 * Builds a list-label definition string in a settings dialog and hands it back to the window that
 * opened it. The type query value picks one of six content kinds. On first load, pageinit fills
 * the info-type and sort-column dropdowns with column names for that kind. On submit,
 * Button1_Click reads the same type value to choose the list name, appends each setting, and
 * returns the result through window.returnValue before closing the window. Both methods must see
 * the same type value, because the sort columns offered on load must belong to the list the label
 * names.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DRALEVIA.Core;
using DRALEVIA.Web.BasePage;
using DRALEVIA.Model;

public partial class xymanage_LabelManage_Infoset : ManagePage
{
    /// <summary>
    /// Set in pageinit to the display name of the chosen kind; it stays empty when type is missing
    /// or matches no case.
    /// </summary>
    public string pageTitle = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        // Expiry one second in the past, zero Expires and the no-cache header together stop the
        // browser from reusing a cached copy, so each opening of the dialog gets freshly built
        // dropdowns.
        Response.Buffer = true;
        Response.ExpiresAbsolute = System.DateTime.Now.AddSeconds(-1);
        Response.Expires = 0;
        Response.CacheControl = "no-cache";
        // Runs on every request, postbacks included, before any control is filled, with the label
        // permission key.
        this.CheckUserState("b_Label");
        // Items are added only on the first load; on postback the dropdowns keep their items and
        // selection through view state, and adding them again would duplicate them.
        if (!IsPostBack)
        {
            pageinit();
        }
    }

    private void pageinit()
    {
        // With no type value, or one matching no case, neither dropdown gets items here, so their
        // SelectedValue later comes back as an empty string.
        if (Request.QueryString["type"] != null)
        {
            switch (Request.QueryString["type"].ToString())
            {
                case "supply":
                    pageTitle = "供应";
                    // Every kind offers the same two info types; the second value is SD_Vouch for
                    // supply but vouch for each other kind.
                    ddltype.Items.Add(new ListItem("最新", "new"));
                    ddltype.Items.Add(new ListItem(COMMEND_TOOLTIP, "SD_Vouch"));
                    // Sort values are database column names carried into the label; the prefix
                    // follows the kind, e.g. SD_ for supply and demand, IBI_ for business, EI_ for
                    // engage, U_ for corporation and address.
                    ddlorderColumuName.Items.Add(new ListItem("自动编号", "SD_ID"));
                    ddlorderColumuName.Items.Add(new ListItem("发布时间", "SD_PublishDate"));
                    ddlorderColumuName.Items.Add(new ListItem("点击次数", "SD_ClickNum"));
                    break;
                case "demand":
                    pageTitle = "求够";
                    ddltype.Items.Add(new ListItem("最新", "new"));
                    ddltype.Items.Add(new ListItem(COMMEND_TOOLTIP, "vouch"));
                    ddlorderColumuName.Items.Add(new ListItem("自动编号", "SD_ID"));
                    ddlorderColumuName.Items.Add(new ListItem("发布时间", "SD_PublishDate"));
                    ddlorderColumuName.Items.Add(new ListItem("点击次数", "SD_ClickNum"));
                    break;
                case "business":
                    pageTitle = "招商";
                    ddltype.Items.Add(new ListItem("最新", "new"));
                    ddltype.Items.Add(new ListItem(COMMEND_TOOLTIP, "vouch"));
                    ddlorderColumuName.Items.Add(new ListItem("自动编号", "IBI_ID"));
                    ddlorderColumuName.Items.Add(new ListItem("发布时间", "IBI_PublishDate"));
                    ddlorderColumuName.Items.Add(new ListItem("点击次数", "IBI_ClickNum"));
                    break;
                case "engage":
                    pageTitle = "人才";
                    ddltype.Items.Add(new ListItem("最新", "new"));
                    ddltype.Items.Add(new ListItem(COMMEND_TOOLTIP, "vouch"));
                    ddlorderColumuName.Items.Add(new ListItem("自动编号", "EI_ID"));
                    ddlorderColumuName.Items.Add(new ListItem("发布时间", "EI_AddDate"));
                    ddlorderColumuName.Items.Add(new ListItem("点击次数", "EI_ClickNum"));
                    break;
                case "corporation":
                    pageTitle = "企业";
                    ddltype.Items.Add(new ListItem("最新", "new"));
                    ddltype.Items.Add(new ListItem(COMMEND_TOOLTIP, "vouch"));
                    ddlorderColumuName.Items.Add(new ListItem("自动编号", "U_ID"));
                    ddlorderColumuName.Items.Add(new ListItem("注册时间", "U_RegDate"));
                    ddlorderColumuName.Items.Add(new ListItem("点击次数", "U_ClickNum"));
                    break;
                case "address":
                    pageTitle = "网址";
                    ddltype.Items.Add(new ListItem("最新", "new"));
                    ddltype.Items.Add(new ListItem(COMMEND_TOOLTIP, "vouch"));
                    ddlorderColumuName.Items.Add(new ListItem("自动编号", "U_ID"));
                    ddlorderColumuName.Items.Add(new ListItem("发布时间", "U_RegDate"));
                    ddlorderColumuName.Items.Add(new ListItem("点击次数", "U_ClickNum"));
                    break;

                default:
                    break;
            }
        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        // Starts empty, so an unknown or missing type yields a string holding only the setting
        // pairs appended below.
        string strLabel = "";
        if (Request.QueryString["type"] != null)
        {
            switch (Request.QueryString["type"].ToString())
            {
                case "supply":
                    // The last character of LabelPrefix is removed before the call and the first
                    // character of the LableSet result after it; the six cases differ only in the
                    // list name passed.
                    strLabel += Utils.LableSet(DRALEVIA.Core.Function.LabelPrefix.Remove(DRALEVIA.Core.Function.LabelPrefix.Length - 1, 1), "SupplyList").Substring(1);
                    break;
                case "demand":
                    strLabel += Utils.LableSet(DRALEVIA.Core.Function.LabelPrefix.Remove(DRALEVIA.Core.Function.LabelPrefix.Length - 1, 1), "DemandList").Substring(1);
                    break;
                case "business":
                    strLabel += Utils.LableSet(DRALEVIA.Core.Function.LabelPrefix.Remove(DRALEVIA.Core.Function.LabelPrefix.Length - 1, 1), "BusinessList").Substring(1);
                    break;
                case "engage":
                    strLabel += Utils.LableSet(DRALEVIA.Core.Function.LabelPrefix.Remove(DRALEVIA.Core.Function.LabelPrefix.Length - 1, 1), "EngageList").Substring(1);
                    break;
                case "corporation":
                    strLabel += Utils.LableSet(DRALEVIA.Core.Function.LabelPrefix.Remove(DRALEVIA.Core.Function.LabelPrefix.Length - 1, 1), "CorporationList").Substring(1);
                    break;
                case "address":
                    strLabel += Utils.LableSet(DRALEVIA.Core.Function.LabelPrefix.Remove(DRALEVIA.Core.Function.LabelPrefix.Length - 1, 1), "AddressList").Substring(1);
                    break;
                default:
                    break;
            }
        }
        // Settings are appended in a fixed order, one LableSet pair each; text boxes are trimmed
        // but not checked, so an empty or non-numeric count goes into the label as typed.
        strLabel += Utils.LableSet("信息类型", ddltype.SelectedValue);
        strLabel += Utils.LableSet("调用数量", tbnum.Text.Trim());
        strLabel += Utils.LableSet("标题字数", tbtitlenum.Text.Trim());
        strLabel += Utils.LableSet("公司名称字数", tbcorporationNum.Text.Trim());
        strLabel += Utils.LableSet("点击次数", tbclicknum.Text.Trim());
        strLabel += Utils.LableSet("排序字段", ddlorderColumuName.SelectedValue);
        strLabel += Utils.LableSet("排序方式", ddlorder.SelectedValue);
        strLabel += Utils.LableSet("打开方式", ddllinktype.SelectedValue);
        strLabel += Utils.LableSet("标签样式", ddlLabelStyle.SelectedValue);
        // JavaScriptStringEncode escapes quotes and backslashes so the label fits inside the
        // double-quoted script literal; window.returnValue is the value a showModalDialog caller
        // receives once the dialog closes.
        this.ClientScript.RegisterClientScriptBlock(this.GetType(), "", "<script type=\"text/javascript\">window.returnValue=\"" + HttpUtility.JavaScriptStringEncode(strLabel) + "\"; window.close();</script>");
    }
}
