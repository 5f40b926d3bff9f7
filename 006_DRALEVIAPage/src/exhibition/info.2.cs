/*
 * Renders the detail page for one exhibition item. It reads the infoid query value and loads the
 * item through the Show business class. When the id is not positive, the item is missing, or the
 * item has not passed auditing, the visitor is sent back to the referring page with a not-found
 * message. Otherwise the title and content go through the keyword filter, the navigation trail is
 * set from the item's type, and the page title, description and keywords are built from the
 * section's SEO templates, optionally extended with class names and the site name.
 */
using System;
using System.Data;
using DRALEVIA.Configuration;
using DRALEVIA.Core;
using DRALEVIA.Business;
using DRALEVIA.Model;
using DRALEVIA.Template;
using System.Web;

namespace DRALEVIA.Page.exhibition
{
	public class info : ForeBasePage
	{
        /// <summary>
        /// Starts as an empty instance; OnLoad replaces it with the stored item once the id checks
        /// pass.
        /// </summary>
        public ShowInfo showinfo = new ShowInfo();
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
            string url = HttpContext.Current.Request.RawUrl;//当前URL
            this.seo.Robots = true;
            //基本验证
            long infoid = MyConvert.GetInt64(XYRequest.GetQueryString("infoid"));
            // Zero and negative ids stop here before any lookup; the referrer is concatenated with
            // an empty string, so a null UrlReferrer gives an empty return address.
            if (infoid <= 0)
            {
                GotoMsgBoxPage("信息不存在或已被删除！", 5, HttpContext.Current.Request.UrlReferrer + "");
                return;
            }
                showinfo = new DRALEVIA.Business.Show().GetItem(Convert.ToInt64(XYRequest.GetQueryString("infoid")));
                // Items that are not yet approved are hidden the same way as missing ones.
                if (showinfo == null || showinfo.State != AuditingState.Pass)
                {
                    GotoMsgBoxPage("信息不存在或已被删除！", 5, HttpContext.Current.Request.UrlReferrer + "");
                    return;
                }
            showinfo.Infotitle = FiltrateKeyWord.LeachKeyWord(showinfo.Infotitle);
            showinfo.Contents = FiltrateKeyWord.LeachKeyWord(showinfo.Contents);

            UpdateNavigation("exhibition", showinfo.Typeid);
            //读取栏目SEO信息
            SEOInfo sortSEO = SEO.GetInfoPageSEO("exhibition");
		    if(sortSEO!=null)
            { 
                // Each template field has its {keyword} placeholder replaced with the filtered
                // title, so a template "{keyword} show" with the title "Expo" becomes "Expo show".
                seo.Title = sortSEO.Title.Replace("{keyword}", showinfo.Infotitle);
                seo.Description = sortSEO.Description.Replace("{keyword}", showinfo.Infotitle);
                seo.Keywords = sortSEO.Keywords.Replace("{keyword}", showinfo.Infotitle);
                // The class-name path from GetAllClassNameForSEO is joined with underscores to
                // title and description; for keywords its underscores become commas, so "A_B" adds
                // ",A,B".
                if (sortSEO.IsMatch==true)
                {
                    string expSEO = GetAllClassNameForSEO("exhibition", showinfo.Typeid);
                    seo.Title = seo.Title + "_" + expSEO;
                    seo.Description = seo.Description + "_" + expSEO;
                    seo.Keywords = seo.Keywords + "," + expSEO.Replace("_", ",");
                }
            }
            // Falls back to the item title when the template produced an empty title.
            if (seo.Title.Equals(""))
            {
                seo.Title = showinfo.Infotitle;
            }           
            if (SEO.IsAppendWebName == true)
            {
                seo.Title = seo.Title + "_" + webInfo.WebName;
                seo.Description = seo.Description + "," + webInfo.WebName;
                seo.Keywords = seo.Keywords + "," + webInfo.WebName;
            }
        }
    }
}
