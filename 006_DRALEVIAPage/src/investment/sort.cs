/*
 * Adds nothing to the base page load, so all behaviour comes from ForeBasePage.
 */
namespace DRALEVIA.Page.investment
{
    using System;
    using DRALEVIA.Template;

    public class sort : ForeBasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }
    }
}
