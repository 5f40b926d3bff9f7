/*
 * Loads one shop news item by the "id" query value. It sends the visitor to a message page when
 * the item is not found, and otherwise filters keywords out of its content and title.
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
    public class newsinfo : ShopBasePage
    {
        /// <summary>
        /// Stays an empty instance when no id is given, since loading happens only for a non-empty
        /// id.
        /// </summary>
        protected DRALEVIA.Model.UserNewsInfo news = new DRALEVIA.Model.UserNewsInfo();
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (XYRequest.GetQueryString("id") != "")
            {
                // A non-numeric id falls back to 0 and is still looked up.
                int newsid = XYRequest.GetQueryInt("id", 0);

                news = new DRALEVIA.Business.UserNews().GetItem(newsid);
                if (news == null)
                {
                    GotoMsgBoxPage("新闻不存在或已被删除！");
                    return;
                }
                // Filtering happens after the null check, so it runs only on an item that exists.
                news.Content = FiltrateKeyWord.LeachKeyWord(news.Content);
                news.Title = FiltrateKeyWord.LeachKeyWord(news.Title);
            }
        }
    }
}
