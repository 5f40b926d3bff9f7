/*
 * Admin page that adds an ad. The first GET fills the place list from AdPlaceType, with AT_Name as
 * the text and AT_ID as the value. The add button reads that value back as AP_ID, builds an
 * AdPlaceInfo from the trimmed form fields and inserts it through AdPlace. Only a successful
 * insert writes a log entry and leaves for the list.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using DRALEVIA.Business;
using DRALEVIA.Model;

/// <summary>
/// 添加广告条（xymanage/advertising/AdAdd.aspx，广告条列表的“添加”）：广告放在一个广告位类别中，
/// 保存后回到 AdList.aspx
/// </summary>
public class xymanage_advertising_AdAdd : DRALEVIA.Web.BasePage.ManagePage
{
    protected DropDownList ddlplace;
    protected DropDownList ddltype;
    protected TextBox tbname, tblinkurl, tbnotetext, tbpicurl, tbalt;
    protected CheckBox cbisuse;

    protected void Page_Load(object sender, EventArgs e)
    {
        CheckUserState("b_AdInfo");
        // Filling only on the first request keeps the posted-back selection. Adding the rows again
        // on every postback would list each place twice.
        if (!IsPostBack)
        {
            foreach (DataRow dr in new AdPlaceType().GetDataTable("", "order by AT_ID").Rows)
                ddlplace.Items.Add(new ListItem(dr["AT_Name"].ToString(), dr["AT_ID"].ToString()));
        }
    }

    protected void btadd_Click(object sender, EventArgs e)
    {
        AdPlaceInfo ad = new AdPlaceInfo
        {
            AP_ID = DRALEVIA.Core.MyConvert.GetInt32(ddlplace.SelectedValue),
            AD_Name = tbname.Text.Trim(),
            AD_Type = DRALEVIA.Core.MyConvert.GetInt32(ddltype.SelectedValue),
            AD_LinkURL = tblinkurl.Text.Trim(),
            AD_NoteText = tbnotetext.Text.Trim(),
            AD_PicURL = tbpicurl.Text.Trim(),
            AD_Alt = tbalt.Text.Trim(),
            AD_Isuse = cbisuse.Checked
        };
        // A result of zero or less counts as failure, and the return skips both the log entry and
        // the redirect.
        if (new AdPlace().Insert(ad) <= 0)
        {
            Alert("添加失败,可以重新操作.");
            return;
        }
        // The log is tied to the admin id in Session["UM_ID"]; when that entry is missing,
        // Convert.ToInt32(null) gives 0.
        new Log().Insert(new LogInfo { L_Title = "广告模块管理", L_MF = "广告条管理", L_Content = "添加广告条" + ad.AD_Name, UM_ID = Convert.ToInt32(Session["UM_ID"]) });
        Response.Redirect("AdList.aspx");
    }
}
