/*
 * Service category page that only runs ForeBasePage's load logic.
 */
using System;

namespace DRALEVIA.Page.service
{
    public class sort : ForeBasePage
    {
        protected override void OnLoad(EventArgs e)
        {

            base.OnLoad(e);
        }
    }
}
