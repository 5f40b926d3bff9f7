/*
 * A login page whose load step just defers to ForeBasePage.OnLoad, with no extra work of its own.
 */
using System;
using System.Web;
using DRALEVIA.Configuration;
using DRALEVIA.Core;
using DRALEVIA.Template;
using DRALEVIA.Business;
using DRALEVIA.Model;

namespace DRALEVIA.Page
{
    public class login : ForeBasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

        }
    }
}
