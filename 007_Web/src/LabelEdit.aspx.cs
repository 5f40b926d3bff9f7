/*
 * Edits one label. On the first request, a name query value fills both text boxes from the stored
 * label. The save button checks that neither box is blank, then writes the trimmed name and
 * definition through the label business class.
 */
using System;
using System.Web.UI.WebControls;
using DRALEVIA.Model;
using DRALEVIA.Web.BasePage;

/// <summary>
/// 标签的名称与定义；定义由标签对话框（Infoset、AddressSet、TopicSet）经页面的 setLabelValue 填入，
/// 保存时已有同名标签则改为新定义
/// </summary>
public class xymanage_LabelManage_LabelEdit : ManagePage
{
    protected TextBox tbname;
    protected TextBox tbcontent;

    protected void Page_Load(object sender, EventArgs e)
    {
        // The permission check runs on every request, postbacks included, before anything is read.
        CheckUserState("b_Label");
        // The boxes are filled only on the first request, so the user's edits are not overwritten
        // on postback. An unknown name leaves both boxes empty.
        if (!IsPostBack && Request.QueryString["name"] != null)
        {
            LabelInfo info = new DRALEVIA.Business.Label().GetItem(Request.QueryString["name"]);
            if (info != null)
            {
                tbname.Text = info.L_Name;
                tbcontent.Text = info.L_Content;
            }
        }
    }

    protected void btnsave_Click(object sender, EventArgs e)
    {
        // Whitespace-only input counts as blank, and the trimmed values are the ones that get
        // saved.
        if (tbname.Text.Trim() == "" || tbcontent.Text.Trim() == "")
        {
            Alert("请填写标签名称和标签定义");
            return;
        }
        new DRALEVIA.Business.Label().Save(new LabelInfo { L_Name = tbname.Text.Trim(), L_Content = tbcontent.Text.Trim() });
        Alert("标签已保存");
    }
}
