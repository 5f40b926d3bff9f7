/*
 * Loads one shop news item by the numeric id query value and copies its content, title, owner and
 * time into en for the template. When id is missing or no record is found, en stays a new, empty
 * UserNewsInfo.
 */
using System;
using System.Data.SqlClient;
using DRALEVIA.Core;
using DRALEVIA.Cache;
using DRALEVIA.Configuration;
using DRALEVIA.Business;
using DRALEVIA.Model;

namespace DRALEVIA.Page.shop
{
	/// <summary>
	///  新闻信息页面加载处理事件类
	/// </summary>
    public class newsinfo : ShopBasePage
    {
        public UserNewsInfo en = new UserNewsInfo();
        public FiltrateKeyWord filtrateKeyWordBLL = new FiltrateKeyWord();
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (XYRequest.GetQueryString("id")!="")
            {
                UserNews news = new UserNews();
                // Convert.ToInt32 throws on a non-numeric id.
                UserNewsInfo newsinfo = news.GetItem(Convert.ToInt32(XYRequest.GetQueryString("id")));
                if (newsinfo != null)
                {
                    // Only these four fields are copied into en; any others keep their defaults.
                    en.N_content = newsinfo.N_content;
                    en.N_title = newsinfo.N_title;
                    en.U_ID = newsinfo.U_ID;
                    en.N_AddTime = newsinfo.N_AddTime;
                }
            }
        }
    }
}
