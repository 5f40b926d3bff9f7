/*
 * A front-end page that only runs the inherited ForeBasePage load step and adds nothing of its
 * own.
 */
using System;
using DRALEVIA.Configuration;
using DRALEVIA.Template;
using DRALEVIA.Business;

namespace DRALEVIA.Page.exhibition
{
    public class sort : ForeBasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

        }
    }
}
