/*
 * Admin page whose load handler only runs CheckUserState, called here without a permission name;
 * the other fields are the server controls of its form.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DRALEVIA.Web.BasePage;
using DRALEVIA.Configuration;
using DRALEVIA.Core;
public class xymanage_Define_BBS : ManagePage
{
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected RadioButton rbstate;
    protected RadioButton rbnotstate;
    protected TextBox tbid;
    protected TextBox tbdomain;
    protected TextBox tbconnectionstring;
    protected TextBox tbpasswordkey;
    protected TextBox tburl;
    protected Button btnok;

    protected void Page_Load(object sender, EventArgs e)
    {
        CheckUserState();
    }
    protected void btnok_Click(object sender, EventArgs e)
    {

    }
}
