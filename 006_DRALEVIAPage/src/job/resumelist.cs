/*
 * Handles the resume search list page on GET requests and skips all of its work on postback. It
 * reads the search filters from the query string and turns each one into three outputs: a SQL
 * condition added to a where clause that starts with audited resumes only, a segment of
 * pageinfo.StrSearchWhere, and a segment of the seokey1 path. In BogusStatic mode the two URL
 * outputs are dash-separated paths; otherwise StrSearchWhere gets name=value pairs and PageURL is
 * the raw request URL without its pageindex part. It also fills the page's SEO title, description
 * and keywords from the "job" list template.
 */
using System;
using System.Collections.Generic;
using DRALEVIA.Business;
using DRALEVIA.Core;
using DRALEVIA.Label;
using DRALEVIA.Model;
using System.Web;
using DRALEVIA.Configuration;
using DRALEVIA.Template;

namespace DRALEVIA.Page.job
{
    /// <summary>
    /// 简历搜索列表页面
    /// </summary>
    public class resumelist : ForeBasePage
    {
       protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // A postback returns before any filter, SEO or URL state is built.
            if (pageinfo.IsPost)
                return;


            string jobkeyword = XYRequest.GetQueryString("jobkeyword");
            // A missing hopecityid gives 0, which later means no city filter.
            int cityid = XYRequest.GetQueryInt("hopecityid", 0);
            string schoolage = XYRequest.GetQueryString("Schoolage");
            string jobyear = XYRequest.GetQueryString("JobYear");
            string intentpay1 = XYRequest.GetQueryString("Intentpay1");
            string intentpay2 = XYRequest.GetQueryString("Intentpay2");
            string schoolname = XYRequest.GetQueryString("schoolname");
            // A pageSize of 0 means no page-size segment is written in BogusStatic mode.
            int pageSize = XYRequest.GetQueryInt("pageSize", 0);
            int pageIndex = XYRequest.GetQueryInt("pageIndex", 1);
            string customSql = XYRequest.GetQueryString("custom");
            string keyword = "";
            string keyword2 = "";
            jobkeyword.Replace(',', '_');
            keyword = jobkeyword;
            // An IndexOf result of 0 or less means there is no comma, or only a leading one, so
            // all commas are stripped: ",sales" becomes "sales". Otherwise the text is split and
            // the second part, if non-empty, becomes the search key: "sales,manager" gives keyword
            // "sales", keyword2 "manager" and SearchKey "manager".
            if (jobkeyword.IndexOf(",") <= 0)
            {
                keyword = keyword.Replace(",", "");                
                this.pageinfo.SearchKey = keyword;
            }
            else if (jobkeyword.IndexOf(",") > 0)
            {
                string[] keywordAyy = jobkeyword.Split(new char[] { ',' });
                keyword = keywordAyy[0];
                keyword2 = keywordAyy[1];
                this.pageinfo.SearchKey = keywordAyy[0];
                if (keywordAyy[1] != "")
                {
                    this.pageinfo.SearchKey = keywordAyy[1];
                }
            }

            // The template's {keyword} placeholder is filled with the search key only when the
            // template reports IsMatch and the key is non-empty. In every other case the
            // placeholder is replaced with an empty string.
            SEOInfo seoInfo = SEO.GetListPageSEO("job");
            string seokey = "";
            if (seoInfo != null)
            {
                if (seoInfo.IsMatch && !pageinfo.SearchKey.Equals(""))
                {
                    seokey = pageinfo.SearchKey;
                }
                
                seo.Title = seoInfo.Title.Replace("{keyword}", seokey);
                seo.Description = seoInfo.Description.Replace("{keyword}", seokey);
                seo.Keywords = seoInfo.Keywords.Replace("{keyword}", seokey);
                seo.Robots = true;
            }
            // The site name is appended after the template step, so when no template was found it
            // is appended to whatever seo already holds.
            if (SEO.IsAppendWebName)
            {
                seo.Title = seo.Title + "_" + webInfo.WebName;
                seo.Description = seo.Description + "," + webInfo.WebName;
                seo.Keywords = seo.Keywords + "," + webInfo.WebName;
            }
            string seokey1 = "";
            // Every filter below appends " and ..." to this base condition. Text values have
            // single quotes doubled so that they stay inside the SQL string literals.
            string sqlWhere = " UserAuditingState=1 ";

            pageinfo.PageIndex = pageIndex;
            // seokey1 gets a dash before each segment in a fixed order, so an empty filter still
            // holds its place. For example, keyword "sales" and city 5 with all else empty give
            // "-sales-5------{p}-" in BogusStatic mode.
            seokey1 += "-";
            if (jobkeyword != "")
            {
                seokey1 += jobkeyword;
                if (jobkeyword != "")
                {
                    // Each keyword part becomes its own LIKE on Re_Intentjob, so a two-part search
                    // needs both parts to match.
                    sqlWhere += " and Re_Intentjob like '%" + keyword.Replace("'", "''") + "%'";
                    sqlWhere += "" != keyword2 ? " and Re_Intentjob like '%" + keyword2.Replace("'", "''") + "%'" : "";
                }
                if (config.BogusStatic)
                {
                    this.pageinfo.StrSearchWhere += "-" + jobkeyword;
                }
                else if (this.pageinfo.StrSearchWhere.IndexOf('&') > 0)
                {
                    // In non-static mode a pair gets a leading & only when StrSearchWhere already
                    // holds an & past its first character, so the first pair starts bare.
                    this.pageinfo.StrSearchWhere += "&jobkeyword=" + jobkeyword;
                }
                else
                {
                    this.pageinfo.StrSearchWhere += "jobkeyword=" + jobkeyword;
                }
            }
            else
            {
                if (config.BogusStatic)
                {
                    this.pageinfo.StrSearchWhere += "-";
                }
            }
            seokey1 += "-";
            if (cityid > 0)
            {
                seokey1 += cityid;
                string strWhere = "";
                // The city and its sub-area ids go into an IN list. An empty result adds no SQL
                // condition, but the city still goes into both URL strings.
                strWhere = new DRALEVIA.Business.Area().GetSubIds(cityid);
                if (strWhere != "")
                {
                    sqlWhere += " and RE_Intentadd in(" + strWhere + ")";
                }
                if (config.BogusStatic)
                {
                    this.pageinfo.StrSearchWhere += "-" + cityid;
                }
                else
                {
                    this.pageinfo.StrSearchWhere += "&hopecityid=" + cityid;
                }
            }
            else
            {
                if (config.BogusStatic)
                {
                    this.pageinfo.StrSearchWhere += "-";
                }
            }
            seokey1 += "-";
            // A value of "1" is handled the same as an empty one: no filter, only a placeholder
            // dash.
            if (schoolage != "" && schoolage != "1")
            {

                seokey1 += schoolage;
                sqlWhere += " and RE_Schoolage='" + schoolage.Replace("'", "''") + "' ";
                if (config.BogusStatic)
                {
                    this.pageinfo.StrSearchWhere += "-" + schoolage;
                }
                else if (this.pageinfo.StrSearchWhere.IndexOf('&') > 0)
                {
                    this.pageinfo.StrSearchWhere += "&Schoolage=" + schoolage;
                }
                else
                {
                    this.pageinfo.StrSearchWhere += "Schoolage=" + schoolage;
                }
            }
            else
            {
                if (config.BogusStatic)
                {
                    this.pageinfo.StrSearchWhere += "-";
                }
            }
            seokey1 += "-";
            if (jobyear != "" && jobyear != "1")
            {
                seokey1 += jobyear;
                sqlWhere += " and RE_JobYear='" + jobyear.Replace("'", "''") + "' ";
                if (config.BogusStatic)
                {
                    this.pageinfo.StrSearchWhere += "-" + jobyear;
                }
                else if (this.pageinfo.StrSearchWhere.IndexOf('&') > 0)
                {
                    this.pageinfo.StrSearchWhere += "&JobYear=" + jobyear;
                }
                else
                {
                    this.pageinfo.StrSearchWhere += "JobYear=" + jobyear;
                }
            }
            else
            {
                if (config.BogusStatic)
                {
                    this.pageinfo.StrSearchWhere += "-";
                }
            }
            seokey1 += "-";
            // The pay filter needs both bounds present and numeric. They are concatenated
            // unquoted, with intentpay2 as the lower bound of BETWEEN and intentpay1 as the upper.
            // If either bound fails, only a single dash is written.
            if (intentpay1 != "" && intentpay2 != "" && DRALEVIA.Core.Utils.IsNumber(intentpay1) && DRALEVIA.Core.Utils.IsNumber(intentpay2))
            {
                seokey1 += intentpay1;
                seokey1 += "-";
                seokey1 += intentpay2;
                sqlWhere += " and RE_Intentpay between " + intentpay2 + " and " + intentpay1 + " ";
                if (config.BogusStatic)
                {
                    this.pageinfo.StrSearchWhere += "-" + intentpay1;
                    this.pageinfo.StrSearchWhere += "-" + intentpay2;
                }
                else if (this.pageinfo.StrSearchWhere.IndexOf('&') > 0)
                {
                    this.pageinfo.StrSearchWhere += "&Intentpay1=" + intentpay1;
                    this.pageinfo.StrSearchWhere += "&Intentpay2=" + intentpay2;
                }
                else
                {
                    this.pageinfo.StrSearchWhere += "Intentpay1=" + intentpay1;
                    this.pageinfo.StrSearchWhere += "&Intentpay2=" + intentpay2;
                }
            }
            else
            {
                if (config.BogusStatic)
                {
                    this.pageinfo.StrSearchWhere += "-";
                }
            }
            seokey1 += "-";
            if (schoolname != "")
            {
                seokey1 += schoolname;
                sqlWhere += " and RE_School like'%" + schoolname.Replace("'", "''") + "%' ";
                if (config.BogusStatic)
                {
                    this.pageinfo.StrSearchWhere += "-" + schoolname;
                }
                else if (this.pageinfo.StrSearchWhere.IndexOf('&') > 0)
                {
                    this.pageinfo.StrSearchWhere += "&schoolname=" + schoolname;
                }
                else
                {
                    this.pageinfo.StrSearchWhere += "schoolname=" + schoolname;
                }
            }
            else
            {
                if (config.BogusStatic)
                {
                    this.pageinfo.StrSearchWhere += "-";
                }
            }
            // Page-size and page-index segments exist only in BogusStatic mode. seokey1 gets the
            // {p} placeholder whether or not a page index was requested.
            if (config.BogusStatic)
            {
                if (pageSize > 0)
                {
                    seokey1 += "-" + pageinfo.PageSize;
                    this.pageinfo.StrSearchWhere += "-" + pageinfo.PageSize;

                }
                else
                {
                    seokey1 += "-";
                    this.pageinfo.StrSearchWhere += "-";
                }
                if (XYRequest.GetQueryString("pageindex") != "")
                {
                    seokey1 += "-{p}";
                    this.pageinfo.StrSearchWhere += "-" + pageinfo.PageIndex;
                }
                else
                {
                    seokey1 += "-{p}";
                    this.pageinfo.StrSearchWhere += "-";
                }
            }
            seokey1 += "-";
            if (customSql != "")
            {
                seokey1 += customSql;
                // The custom value only goes into the URL strings and adds nothing to the SQL
                // where clause.
                this.pageinfo.StrSearchWhere += config.BogusStatic ? "-" + customSql : "&custom=" + customSql;
            }
            else
            {
                if (config.BogusStatic)
                {
                    this.pageinfo.StrSearchWhere += "-";
                }
            }

            // This hands the finished SQL condition to pageinfo, which is separate from the
            // URL-oriented StrSearchWhere.
            pageinfo.StrPageSeachWhere = sqlWhere;
            if (config.BogusStatic)
            {
                // The static URL is the site root, then "job/resumelist", then the URL-encoded
                // seokey1 path with its {p} placeholder.
                pageinfo.PageURL = (config.WebURL + "job/resumelist" + DRALEVIA.Core.Utils.UrlEncode(seokey1));
            }
            else
            {
                this.pageinfo.PageURL = HttpContext.Current.Request.RawUrl;
                if (this.pageinfo.PageURL.IndexOf("pageindex") > 0)
                {
                    // This removes "pageindex", everything after it and the one character before
                    // it. For example, "/job/resumelist.aspx?jobkeyword=a&pageindex=3" becomes
                    // "/job/resumelist.aspx?jobkeyword=a".
                    this.pageinfo.PageURL = this.pageinfo.PageURL.Remove(this.pageinfo.PageURL.IndexOf("pageindex") - 1, this.pageinfo.PageURL.Substring(this.pageinfo.PageURL.IndexOf("pageindex")).Length + 1);
                }
            }
            // The client-side call is appended to any load events already queued.
            this.pageinfo.OnLoadEvents += "SetResumeSearchDefaultValue();";
       }
       
  }
  
}
