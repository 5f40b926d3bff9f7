/*
 * Page class that overrides OnLoad only to call the base implementation, adding no behaviour of
 * its own.
 */
using System;
using DRALEVIA.Configuration;
using DRALEVIA.Core;
using DRALEVIA.Template;

namespace DRALEVIA.Page.machining
{
    public class sort : ForeBasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }
    }
}
