/*
 * Adds nothing beyond the base page's load handling.
 */
using System;
using DRALEVIA.Template;
namespace DRALEVIA.Page.investment
{
	public class sort:ForeBasePage
	{
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }
	}
}
