/*
 * Builds the job listing search for a GET request. It reads filter values from the query string,
 * records the keyword search, and fills the page's SEO title, description and keywords. It then
 * appends one SQL condition per filter to a base audit condition, which is stored in
 * StrPageSeachWhere. In the same pass it grows two parallel strings: StrSearchWhere for the
 * current search, and a path template with a {p} page placeholder. Their layout depends on
 * config.BogusStatic: dash-separated positional segments when it is set, query-string pairs
 * otherwise. The paging URL comes from that template or from the raw request URL, and a
 * client-side call is queued to restore the search form.
 */
using System;
using DRALEVIA.Template;
using DRALEVIA.Core;
using DRALEVIA.Label;
using DRALEVIA.Model;
using DRALEVIA.Business;
using DRALEVIA.Configuration;

namespace DRALEVIA.Page.job
{
    public class list : ForeBasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Only the first GET builds the search; on a postback nothing below runs.
            if (pageinfo.IsPost) return;
            string keyWord = XYRequest.GetQueryString("keyword");
            int typeId = XYRequest.GetQueryInt("typeid", 0);
            int areaId = XYRequest.GetQueryInt("areaid", 0);
            int date = XYRequest.GetQueryInt("date", 0);
            // Defaults to -1 because 0 is a meaningful value: 0 selects part-time (兼职), any
            // positive value full-time (全职), and -1 means no job type filter.
            int jobType = XYRequest.GetQueryInt("jobType", -1);
            int pageSize = XYRequest.GetQueryInt("pageSize", 0);
            int pageIndex = XYRequest.GetQueryInt("pageIndex", 1);
            string custom = XYRequest.GetQueryString("custom");
            string keyWord2 = keyWord.Replace(',', '_');//关键词2是为匹配列表SEO而定义的,因为,在F5服务器上会报错

            string seoKey = "", seoKey2 = "";


            #region 把搜索的关键词保存到数据库


            SearchKey.UpdateNumberOfSearches(keyWord, "job");

            #endregion

            this.pageinfo.SearchKey = keyWord;
            seoKey = keyWord;
            // A comma splits the keyword. With a leading comma, all commas are stripped, so
            // ",driver" gives "driver". Otherwise the first two comma-separated parts become
            // seoKey and seoKey2, and the displayed SearchKey prefers the second part:
            // "driver,north" shows "north" while "driver," shows "driver".
            if (keyWord.IndexOf(",") == 0)
            {
                seoKey = seoKey.Replace(",", "");
                this.pageinfo.SearchKey = seoKey;
            }
            else if (keyWord.IndexOf(",") > 0)
            {
                string[] keyOrect = keyWord.Split(',');

                seoKey = keyOrect[0];
                seoKey2 = keyOrect[1];

                this.pageinfo.SearchKey = keyOrect[0];
                if (keyOrect[1] != "")
                {
                    this.pageinfo.SearchKey = keyOrect[1];
                }
            }
            // Each {keyword} placeholder in the list-page SEO template is replaced by SearchKey,
            // and the description is appended to whatever the base page already set. When the
            // template's IsMatch is set, the full keyword is also appended: with underscores in
            // place of commas for title and description, and with commas restored for the keywords
            // list.
            SEOInfo seoInfo = SEO.GetListPageSEO("job");
            if (seoInfo != null)
            {
                this.seo.Title = seoInfo.Title.Replace("{keyword}", this.pageinfo.SearchKey);
                this.seo.Description = this.seo.Description + seoInfo.Description.Replace("{keyword}", this.pageinfo.SearchKey);
                this.seo.Keywords = seoInfo.Keywords.Replace("{keyword}", this.pageinfo.SearchKey);
                seo.Robots = true;
                if (seoInfo.IsMatch)
                {
                    seo.Title = this.seo.Title + "_" + keyWord2;
                    seo.Description = this.seo.Description + "_" + keyWord2;
                    seo.Keywords = this.seo.Keywords + "," + keyWord2.Replace("_", ",");
                }
            }

            string strSearchWhereNoKeyWord = "";
            pageinfo.PageIndex = pageIndex;

            #region 组装无keyWord的condition

            //后台审核通过
            string condition1 = " A_IsAudited = 1 and EI_Puach = 1 and UserAuditingState = 1 ";


            // The path template gets one "-" per filter slot even when the filter is absent, which
            // keeps positions fixed. For example, typeid=5 and date=3 with nothing else yields
            // "-5--3----{p}-" when BogusStatic is on.
            strSearchWhereNoKeyWord += "-";

            if (typeId > 0)
            {

                strSearchWhereNoKeyWord += typeId;

                condition1 += " and P_ID=" + typeId;

                #region SEO头文件中添加工种
                // The job type's name is looked up only to enrich the SEO text; it does not change
                // the SQL condition.
                PostInfo seoInfoForJob = new DRALEVIA.Business.Post().GetItem(typeId);

                if (seoInfo != null && seoInfoForJob != null && seoInfo.IsMatch)
                {
                    seo.Title = seo.Title + "_" + seoInfoForJob.P_Name;
                    seo.Description = seo.Description + seoInfoForJob.P_Name;
                    seo.Keywords = seo.Keywords + seoInfoForJob.P_Name;
                }
                #endregion

                // In query-string mode a new pair gets an "&" prefix only when StrSearchWhere
                // already holds one after its first character. The area and custom pairs below
                // always take the prefix.
                if (config.BogusStatic)
                    pageinfo.StrSearchWhere += "-" + typeId;
                else
                    if (pageinfo.StrSearchWhere.IndexOf('&') > 0)
                        pageinfo.StrSearchWhere += "&typeId=" + typeId;
                    else
                        pageinfo.StrSearchWhere += "typeId=" + typeId;

            }
            else
            {
                if (config.BogusStatic)
                    pageinfo.StrSearchWhere += "-";
            }


            strSearchWhereNoKeyWord += "-";
            if (areaId > 0)
            {

                strSearchWhereNoKeyWord += areaId;

                // The IN clause uses whatever comma list GetSubIds returns. An empty result adds
                // no area condition at all, though the area still appears in both search strings.
                string tempSubIds = new Area().GetSubIds(areaId);
                if (tempSubIds != "")
                {
                    condition1 += " and Area_ID in(" + tempSubIds + ")";
                }
                if (config.BogusStatic)
                    pageinfo.StrSearchWhere += "-" + areaId;
                else
                    pageinfo.StrSearchWhere += "&areaId=" + areaId;

            }
            else
            {
                if (config.BogusStatic)
                    pageinfo.StrSearchWhere += "-";
            }

            strSearchWhereNoKeyWord += "-";
            if (date > 0)
            {

                strSearchWhereNoKeyWord += date;

                string strTempDate = "";
                string strTempEndDate = "";
                // The window always ends tomorrow. date=1 starts today, and any other positive
                // value starts that many days back, so date=7 spans the last seven days through
                // tomorrow. Both ends use the current culture's short date pattern inside the SQL
                // text.
                if (date == 1)//今天
                {
                    strTempDate = System.DateTime.Now.ToShortDateString();
                    strTempEndDate = System.DateTime.Now.AddDays(1).ToShortDateString();
                }
                else
                {
                    strTempDate = System.DateTime.Now.AddDays(date * -1).ToShortDateString();
                    strTempEndDate = System.DateTime.Now.AddDays(1).ToShortDateString();
                }
                condition1 += " and EI_AddDate between '" + strTempDate + "' and '" + strTempEndDate + "' ";

                if (config.BogusStatic)
                    pageinfo.StrSearchWhere += "-" + date;
                else
                    if (pageinfo.StrSearchWhere.IndexOf('&') > 0)
                        pageinfo.StrSearchWhere += "&date=" + date;
                    else
                        pageinfo.StrSearchWhere += "date=" + date;

            }
            else
            {
                if (config.BogusStatic)
                    pageinfo.StrSearchWhere += "-";
            }

            strSearchWhereNoKeyWord += "-";
            if (jobType >= 0)
            {
                string tempJobType = "全职";
                if (jobType == 0)
                    tempJobType = "兼职";

                strSearchWhereNoKeyWord += jobType;

                condition1 += " and EI_Type = '" + tempJobType + "'";

                if (config.BogusStatic)
                    pageinfo.StrSearchWhere += "-" + jobType;
                else
                    if (pageinfo.StrSearchWhere.IndexOf('&') > 0)
                        pageinfo.StrSearchWhere += "&jobtype=" + jobType;
                    else
                        pageinfo.StrSearchWhere += "jobtype=" + jobType;

            }
            else
            {
                if (config.BogusStatic)
                    pageinfo.StrSearchWhere += "-";
            }


            strSearchWhereNoKeyWord += "-";
            if (keyWord != "")
            {
                strSearchWhereNoKeyWord += keyWord;
                if (keyWord != "")
                {

                    // Both keyword parts must occur in EI_Job; single quotes are doubled before
                    // each part goes into its LIKE pattern.
                    condition1 += " and EI_Job like '%" + seoKey.Replace("'", "''") + "%'";
                    condition1 += (seoKey2 != "") ? " and EI_Job like '%" + seoKey2.Replace("'", "''") + "%'" : "";

                }
                if (config.BogusStatic)
                    pageinfo.StrSearchWhere += "-" + keyWord;
                else
                    if (pageinfo.StrSearchWhere.IndexOf('&') > 0)
                        pageinfo.StrSearchWhere += "&keyword=" + keyWord;
                    else
                        pageinfo.StrSearchWhere += "keyword=" + keyWord;


            }
            else
            {
                if (config.BogusStatic)
                    pageinfo.StrSearchWhere += "-";
            }

            // Page size and page index slots exist only in the BogusStatic layout. The template
            // always takes "{p}" so the pager can substitute page numbers, while StrSearchWhere
            // carries the current index only when pageindex was in the query string.
            if (config.BogusStatic)
            {
                if (pageSize > 0)
                {
                    strSearchWhereNoKeyWord += "-" + this.pageinfo.PageSize;

                    pageinfo.StrSearchWhere += "-" + this.pageinfo.PageSize;
                }
                else
                {
                    strSearchWhereNoKeyWord += "-";
                    pageinfo.StrSearchWhere += "-";
                }
                if (XYRequest.GetQueryString("pageindex") != "")
                {
                    strSearchWhereNoKeyWord += "-{p}";
                    pageinfo.StrSearchWhere += "-" + this.pageinfo.PageIndex;
                }
                else
                {
                    strSearchWhereNoKeyWord += "-{p}";
                    pageinfo.StrSearchWhere += "-";
                }
            }

            strSearchWhereNoKeyWord += "-";
            if (custom != "")
            {
                strSearchWhereNoKeyWord += custom;

                if (config.BogusStatic)
                    pageinfo.StrSearchWhere += "-" + custom;
                else
                    pageinfo.StrSearchWhere += "&custom=" + custom;
            }
            else
            {
                if (config.BogusStatic)
                    pageinfo.StrSearchWhere += "-";
            }
            #endregion
            // With no query filters, this condition still limits results to rows passing the three
            // audit flags.
            this.pageinfo.StrPageSeachWhere = condition1;

            if (config.BogusStatic)
            {

                // The whole template is URL-encoded as one piece and appended directly after
                // "job/list".
                pageinfo.PageURL = config.WebURL + "job/list" + DRALEVIA.Core.Utils.UrlEncode(strSearchWhereNoKeyWord);
            }
            else
            {
                pageinfo.PageURL = System.Web.HttpContext.Current.Request.RawUrl;

                // Cuts the raw URL from the character before the lowercase "pageindex" to the end.
                // So "/job/list.aspx?typeid=5&pageindex=3" becomes "/job/list.aspx?typeid=5", and
                // any parameters after pageindex are dropped too.
                if (pageinfo.PageURL.IndexOf("pageindex") > 0)
                {
                    pageinfo.PageURL = pageinfo.PageURL.Remove(pageinfo.PageURL.IndexOf("pageindex") - 1, pageinfo.PageURL.Substring(pageinfo.PageURL.IndexOf("pageindex")).Length + 1);
                }
            }
    
            // Appended rather than assigned, so calls already queued are kept.
            this.pageinfo.OnLoadEvents += "SetJobSearchDefaultValue();";
        }
    }
}
