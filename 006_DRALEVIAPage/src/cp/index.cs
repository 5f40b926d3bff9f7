/*
 * Page whose load step runs only the base page's load logic and adds nothing else.
 */
using System;
using DRALEVIA.Template;
using DRALEVIA.Configuration;
using DRALEVIA.Business;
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
