/*
 * An ASP.NET page class whose load step only runs the shared ForeBasePage loading, with no
 * page-specific logic of its own.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DRALEVIA.Configuration;
using DRALEVIA.Page.heel;

using DRALEVIA.Template;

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
