/*
 * Shows a front-end message page whose text depends on the "msg" query value. It sets MsgboxText
 * only for "0" and "-1".
 */
namespace DRALEVIA.Page
{
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using DRALEVIA.Core;

    public class redirect : ForeBasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Any other msg value leaves MsgboxText as the base page left it.
            if (XYRequest.GetQueryString("msg").ToString() == "0")
            {
                this.pageinfo.MsgboxText = "该信息已被暂停!";
            }
            if (XYRequest.GetQueryString("msg").ToString() == "-1")
            {
                this.pageinfo.MsgboxText = "该信息已被删除!";
            }
        }
    }
}
