/*
 * When a u_name query value is present and shop user data is loaded, runs the shop synopsis
 * through keyword filtering for that user and then turns CRLF line breaks into HTML breaks.
 */
using System;
using DRALEVIA.Template;
using DRALEVIA.Core;
using DRALEVIA.Configuration;
using DRALEVIA.Business;

namespace DRALEVIA.Page.shop
{
    public class introduction : ShopBasePage
    {
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            if (XYRequest.GetQueryString("u_name") != "" && shopuserinfo != null)
            {
                this.shopuserinfo.synopsis = FiltrateKeyWord.LeachKeyWord(this.shopuserinfo.userid,this.shopuserinfo.synopsis);
                this.shopuserinfo.synopsis = this.shopuserinfo.synopsis.Replace("\r\n", "<br />");
            }
        }
    }
}
