/*
 * After the htmlpage permission check, the grid is bound on every request, postbacks included, to
 * the rules HtmlSetURL.GetList reads under the site's physical root.
 */
using System;
using System.Web.UI.WebControls;
using DRALEVIA.Business;

/// <summary>
/// 伪静态地址规则列表（xymanage/HtmlPageManage/HTMLSet.aspx）：HtmlSetURL.config 中的规则，各链接到修改页 HTMLSetEdit.aspx，
/// 修改后回到本页
/// </summary>
public class xymanage_HtmlPageManage_HTMLSet : DRALEVIA.Web.BasePage.ManagePage
{
    protected GridView gvlist;

    protected void Page_Load(object sender, EventArgs e)
    {
        CheckUserState("htmlpage");
        gvlist.DataSource = new HtmlSetURL().GetList(Server.MapPath("/"));
        gvlist.DataBind();
    }
}
