/*
 * Renders the detail page of one exhibition item. It reads infoid from the query string and loads
 * the item through Show. It then runs the item's title and contents through FiltrateKeyWord and
 * fills the page's SEO fields from the "exhibition" info-page template. An id that is not
 * positive, or one with no stored item, sends the visitor to the message box page linking back to
 * the referrer and ends the load. The public showinfo field, read by the template, is replaced
 * only after the id check passes.
 */
using System;
using DRALEVIA.Core;
using DRALEVIA.Template;
using DRALEVIA.Business;
using DRALEVIA.Model;
using DRALEVIA.Configuration;
using System.Web;

namespace DRALEVIA.Page.exhibition
{
    public class info : ForeBasePage
    {
        public ShowInfo showinfo = new ShowInfo();
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            string currenturl = HttpContext.Current.Request.RawUrl;
            seo.Robots = true;

            long infoid = MyConvert.GetInt64(XYRequest.GetQueryString("infoid"));

            if (infoid <= 0)
            {
                GotoMsgBoxPage("信息不存在或已被删除！", 5, HttpContext.Current.Request.UrlReferrer + "");
                return;
            }

            Show ssBLL = new Show();
            showinfo = ssBLL.GetItem(Convert.ToInt64(XYRequest.GetQueryString("infoid")));

            if (showinfo == null)
            {
                GotoMsgBoxPage("信息不存在或已被删除！", 5, HttpContext.Current.Request.UrlReferrer + "");
                return;
            }

            // Filtering comes before the SEO block, so the title and every {keyword} replacement
            // use the filtered title.
            showinfo.Infotitle = FiltrateKeyWord.LeachKeyWord(showinfo.Infotitle);
            showinfo.Contents = FiltrateKeyWord.LeachKeyWord(showinfo.Contents);

            UpdateNavigation("exhibition", showinfo.Typeid);

            ShowType ShowtypeBLL = new ShowType();
            // This type record is used only for its SHT_Name, which is appended to the SEO fields
            // when the template's IsMatch is set.
            ShowTypeInfo info = ShowtypeBLL.GetItem(Convert.ToInt64(showinfo.Typeid));


            SEOInfo si = SEO.GetInfoPageSEO("exhibition");
            seo.Title = showinfo.Infotitle;

            if (si != null)
            {
                // Each {keyword} is replaced by the item title; e.g. a template title "{keyword} -
                // Expo" with item title "Tea Fair" becomes "Tea Fair - Expo".
                seo.Title = si.Title.Replace("{keyword}", showinfo.Infotitle);
                seo.Description = si.Description.Replace("{keyword}", showinfo.Infotitle);
                seo.Keywords = si.Keywords.Replace("{keyword}", showinfo.Infotitle);
                if (si.IsMatch)
                {
                    seo.Title += "_" + info.SHT_Name;
                    seo.Description += "_" + info.SHT_Name;
                    seo.Keywords += "_" + info.SHT_Name;
                }
            }

            // An empty template title falls back to the bare item title.
            if (seo.Title.Equals(""))
            {
                seo.Title = showinfo.Infotitle;
            }
        }

    }
}
