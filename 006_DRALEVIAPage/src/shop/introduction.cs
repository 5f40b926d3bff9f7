/*
 * Prepares a shop owner's synopsis for display when a u_name query value is present. It filters
 * words by the owner's grade, then turns line breaks into HTML breaks.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DRALEVIA.Core;
using DRALEVIA.Business;
using DRALEVIA.Model;
namespace DRALEVIA.Page.shop
{
    public class introduction : ShopBasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (Core.XYRequest.GetQueryString("u_name") != "")
            {
                shopuserinfo.synopsis = Business.FiltrateKeyWord.LeachKeyWord(shopuserinfo.gradeid, shopuserinfo.synopsis);
                // Only "\r\n" pairs are converted, so a bare "\n" stays as it is.
                shopuserinfo.synopsis = shopuserinfo.synopsis.Replace("\r\n", "<br />");
            }
        }
    }
}
