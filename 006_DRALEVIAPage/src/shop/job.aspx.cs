/*
 * Shows one job posting on a shop page, read from the "id" query value on a non-post request, and
 * lists the same user's other postings below it. The posting is read from the XYV_Engageinfo
 * source. If it is not found, an empty model is kept and the method stops before the SEO, list and
 * click-count steps. The SEO title, description and keywords come from the "job" page template.
 */
namespace DRALEVIA.Page.shop
{
    using System;
    using System.Data;
    using DRALEVIA.Business;
    using DRALEVIA.Configuration;
    using DRALEVIA.Core;
    using DRALEVIA.Model;

    public class job : ShopBasePage
    {
        /// <summary>
        /// Starts as an empty model so the page template can still read its properties when there
        /// is no id or the lookup finds nothing.
        /// </summary>
        public DRALEVIA.Model.Engageinfo ei = new DRALEVIA.Model.Engageinfo();
        public DataTable listinfo = new DataTable();
        public string jobRequest = "";
        public long ei_id;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Must be set before the click-count script at the end, which embeds it.
            this.infotype = "job";
            //非提交状态，加载信息正文
            if (!this.pageinfo.IsPost && XYRequest.GetQueryString("id") != "")
            {
                // The id must parse as a 64-bit integer; it becomes both ei_id and the string
                // infoid used by the click-count script.
                this.ei_id = Convert.ToInt64(XYRequest.GetQueryString("id"));
                //信息Id
                this.infoid = ei_id.ToString();

                DRALEVIA.Business.Engageinfo engageinfo = new DRALEVIA.Business.Engageinfo();

                this.ei = engageinfo.GetItem(Convert.ToInt64(XYRequest.GetQueryString("id")), "XYV_Engageinfo");
                if (this.ei == null)
                {
                    this.ei = new DRALEVIA.Model.Engageinfo();
                    return;
                }

                // The request text is passed through the keyword filter together with the posting
                // owner's user id before it is exposed to the template.
                this.jobRequest = FiltrateKeyWord.LeachKeyWord(ei.U_ID, ei.EI_Request);

                SEOInfo pageseo = this.SEO.GetInfoPageSEO("job");
                seo.Robots = true;
                if (pageseo != null)
                {

                    // Each "{keyword}" in the template is replaced by the job name; for example
                    // "{keyword} wanted" with EI_Job "Welder" gives "Welder wanted". When IsMatch
                    // is set, "_" plus P_Name is appended to all three.
                    seo.Title = pageseo.Title.Replace("{keyword}", ei.EI_Job);
                    seo.Description = pageseo.Description.Replace("{keyword}", ei.EI_Job);
                    seo.Keywords = pageseo.Keywords.Replace("{keyword}", ei.EI_Job);
                    if (pageseo.IsMatch)
                    {
                        seo.Title += "_" + ei.P_Name;
                        seo.Description += "_" + ei.P_Name;
                        seo.Keywords += "_" + ei.P_Name;
                    }
                                       
                }
                // Falls back to the bare job name when no template produced a title.
                if(seo.Title.Equals(""))
                {
                    seo.Title = ei.EI_Job;
                }

                // Lists only audited postings with EI_Puach=1 from the same owner, without the
                // current one. For U_ID 5 and id 12 the filter is "where A_IsAudited = 1 and
                // EI_Puach=1 and U_ID=5 and EI_ID not in (12)".
                string where = "  where A_IsAudited = 1 and  EI_Puach=1 ";

                if (ei.U_ID.ToString() != "")
                {
                    where = where + " and U_ID=" + ei.U_ID;
                }

                
                if (XYRequest.GetQueryString("id") != "")
                {
                    where = where + " and  EI_ID not in (" + this.ei_id + ")";
                }
                var dal = new DRALEVIA.Business.Engageinfo();

                this.listinfo = dal.GetDataTable(where);
                //点击数
                pageinfo.OnLoadEvents = "GetClickNum('company','" + this.infotype + "','" + this.infoid + "','" + shopuserinfo.userid + "');";
            }
        }
    }
}
