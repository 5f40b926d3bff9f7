/*
 * Front-end page type for the offer section that adds nothing to the ForeBasePage load step.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using DRALEVIA.Template;
namespace DRALEVIA.Page.offer
{
    public class sort : ForeBasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }
    }
}
