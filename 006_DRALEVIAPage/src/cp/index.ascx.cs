/*
 * Page class whose load step does nothing beyond running the ForeBasePage load logic.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DRALEVIA.Label;
using DRALEVIA.Configuration;
namespace DRALEVIA.Page.cp
{
    public class index : ForeBasePage
    {

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }
    }
}
