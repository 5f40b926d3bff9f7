/*
 * One page serves both insert and update. SM_ID from the query string, 0 when absent, picks Update
 * over Insert. When SM_ID is set, the first GET loads the row through SysMessage.GetItem into the
 * type list and text boxes.
 */
using System;
using DRALEVIA.Business;
using DRALEVIA.Model;
using System.Web.UI.WebControls;

/// <summary>
/// 系统留言模板的添加与修改（xymanage/MessageManage/SysMessageInfo.aspx，带 SM_ID 时修改该条）：
/// 类型、标题、内容；保存后回到 SysMessageList.aspx
/// </summary>
public class xymanage_MessageManage_SysMessageInfo : DRALEVIA.Web.BasePage.ManagePage
{
    protected DropDownList ddlSmType;
    protected TextBox tbtitle, tbcontent;

    private int SM_ID
    {
        get { return DRALEVIA.Core.XYRequest.GetQueryInt("SM_ID", 0); }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        CheckUserState("u_SysMessage");
        if (!IsPostBack && SM_ID > 0)
        {
            SysMessageInfo info = new SysMessage().GetItem(SM_ID);
            ddlSmType.SelectedValue = info.SM_Type.ToString();
            tbtitle.Text = info.SM_Title;
            tbcontent.Text = info.SM_Content;
        }
    }

    protected void btok_Click(object sender, EventArgs e)
    {
        // short.Parse throws if the selected type value is not a number within short range. SM_ID
        // is 0 for a new message.
        SysMessageInfo info = new SysMessageInfo(SM_ID, short.Parse(ddlSmType.SelectedValue), tbtitle.Text.Trim(), tbcontent.Text.Trim());
        SysMessage bll = new SysMessage();
        // A positive result means saved. Anything else alerts and names the list page, and the
        // form keeps what was typed.
        if ((SM_ID > 0 ? bll.Update(info) : bll.Insert(info)) > 0)
            Response.Redirect("SysMessageList.aspx");
        else
            Alert("保存失败,可以重新操作.", "SysMessageList.aspx");
    }
}
