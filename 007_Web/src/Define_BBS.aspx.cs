/*
 * Admin page that shows and saves the forum integration settings held by
 * DRALEVIA.Plugin.DZ.Config. On the first request after the permission check, the current Instance
 * values fill the radio buttons and text boxes. On save, a new Config is built from the trimmed
 * inputs and passed to Config.Save, then a confirmation alert is shown.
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
        if (!IsPostBack)
        {
            // 显示 config/config.config 中的论坛整合设置
            DRALEVIA.Plugin.DZ.Config bbs = DRALEVIA.Plugin.DZ.Config.Instance;
            rbstate.Checked = bbs.IsEnabled;
            rbnotstate.Checked = !bbs.IsEnabled;
            tbid.Text = bbs.ID;
            tbdomain.Text = bbs.Domain;
            tbconnectionstring.Text = bbs.ConnectionString;
            tbpasswordkey.Text = bbs.PasswordKey;
            tburl.Text = bbs.BBSURL;
        }
    }
    protected void btnok_Click(object sender, EventArgs e)
    {
        DRALEVIA.Plugin.DZ.Config.Save(new DRALEVIA.Plugin.DZ.Config
        {
            IsEnabled = rbstate.Checked,
            ID = tbid.Text.Trim(),
            Domain = tbdomain.Text.Trim(),
            ConnectionString = tbconnectionstring.Text.Trim(),
            PasswordKey = tbpasswordkey.Text.Trim(),
            BBSURL = tburl.Text.Trim().TrimEnd('/')
        });
        Alert("设置成功");
    }
}
