/*
 * Builds the job list's search state from query-string filters on the first load. Type, area, date
 * range, job type and keyword become a SQL WHERE fragment stored in pageinfo.StrPageSeachWhere,
 * and the same values fill the SEO title, description and keywords and the pagination addresses.
 * Each filter appends to three accumulators in one fixed order: type, area, date, job type,
 * keyword, then page size and index, then custom. These are strWhere, strSearchKey (the
 * pseudo-static URL) and pageinfo.StrSearchWhere. In pseudo-static mode every filter adds a "-"
 * slot even when unset, so a value's position identifies it.
 */
using System;
using System.Collections.Generic;
using System.Web;
using DRALEVIA.Business;
using DRALEVIA.Configuration;
using DRALEVIA.Core;
using DRALEVIA.Model;
using DRALEVIA.Page;
using DRALEVIA.Template;

namespace DRALEVIA.Page.job
{
    public class list : ForeBasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            
            if (pageinfo.IsPost)
            {
                return;//是回发页面则不作更新列表处理
            }
            // Missing filters get defaults that mean "not applied": 0 for type, area, date and
            // page size, and -1 for jobType, because 0 is itself a valid job type.
            string keyword = XYRequest.GetQueryString("keyword");
            int typeid = XYRequest.GetQueryInt("typeid", 0);
            int areaid = XYRequest.GetQueryInt("areaid", 0);
            int date = XYRequest.GetQueryInt("date", 0);
            int jobType = XYRequest.GetQueryInt("jobType", -1);
            int pageSize = XYRequest.GetQueryInt("pageSize", 0);
            int pageIndex = XYRequest.GetQueryInt("pageIndex", 1);
            string custom = XYRequest.GetQueryString("custom");

            keyword.Replace(',', '_');
            string searchKey = "";
            string searchKey2 = "";

            // The search counter is updated with the raw keyword before it is split, on every
            // first load, even when the keyword is empty.
            SearchKey.UpdateNumberOfSearches(keyword, "job");

            pageinfo.SearchKey = keyword;
            searchKey = keyword;

            // A comma splits the keyword into at most two terms. A leading comma, as in ",java",
            // drops every comma. "java,net" searches both terms and shows "net" as
            // pageinfo.SearchKey. "java," keeps only "java". A third term, such as "c" in "a,b,c",
            // is ignored.
            if (keyword.IndexOf(",") == 0)
            {
                searchKey = searchKey.Replace(",", "");
                pageinfo.SearchKey = searchKey;
            }
            else if (keyword.IndexOf(",") > 0)
            {
                string[] tmp = keyword.Split(new char[] { ',' });
                searchKey = tmp[0];
                searchKey2 = tmp[1];
                
                pageinfo.SearchKey = tmp[0];
                if (tmp[1] != "")
                {
                    pageinfo.SearchKey = tmp[1];
                }
            }

            SEOInfo Listseo = SEO.GetListPageSEO("job");

            int classid = typeid;
            string classname = this.GetAllClassNameForSEO("job", classid);
            string keyandname = "";

            // The SEO phrase joins the displayed search key and the class name with "_", so key
            // "java" and class name "IT" give "java_IT". The key is used only when the list SEO
            // entry exists and IsMatch is true.
            if (Listseo != null && Listseo.IsMatch && !pageinfo.SearchKey.Equals(""))
            {
                keyandname = pageinfo.SearchKey;
            }
            if (!classname.Equals(""))
            {
                if (!keyandname.Equals(""))
                {
                    keyandname = keyandname + "_" + classname;
                }
                else
                {
                    keyandname = classname;
                }
            }
            

            if (Listseo != null)
            {
                seo.Title = Listseo.Title.Replace("{keyword}", keyandname);
                // Title and Keywords are replaced from the template, but Description is appended
                // to whatever seo.Description already holds.
                seo.Description += Listseo.Description.Replace("{keyword}", keyandname);
                seo.Keywords = Listseo.Keywords.Replace("{keyword}", keyandname);

                seo.Robots = true;
            }

            if (SEO.IsAppendWebName)
            {
                seo.Title = seo.Title + "_" + webInfo.WebName;
                seo.Description = seo.Description + "," + webInfo.WebName;
                seo.Keywords = seo.Keywords + "," + webInfo.WebName;
            }

            string strSearchKey = "";
            pageinfo.PageIndex = pageIndex;

            // Every later filter is ANDed onto these three audit and publish conditions.
            string strWhere = " AuditingState = 1 and EI_Puach = '1' and UserAuditingState = 1 ";


            // The slot's "-" is added before the filter check, so an unset filter still leaves an
            // empty slot in strSearchKey.
            strSearchKey += "-";
            if (typeid > 0)
            {
                strSearchKey += "" + typeid;
                // Matches the category itself or any category whose comma-delimited FullId path
                // contains it. typeid 12 searches for ",12,", so it matches FullId ",3,12," but
                // not ",3,112,".
                strWhere += " and ( P_ID=" + typeid + " Or charindex(',"+ typeid + ",',FullId) > 0)";
                Post bPost = new Post();
                DRALEVIA.Model.PostInfo pInfo = bPost.GetItem(typeid);

                if (Listseo != null && pInfo != null && Listseo.IsMatch)
                {
                    seo.Title = seo.Title + "_" + pInfo.P_Name;
                    seo.Description += pInfo.P_Name;
                    seo.Keywords += pInfo.P_Name;
                }
               
                if (config.BogusStatic)
                {
                    pageinfo.StrSearchWhere += "-" + typeid;
                }
                else
                {
                    // In query-string mode a parameter gets a leading "&" only when StrSearchWhere
                    // already contains one after its first character.
                    if (pageinfo.StrSearchWhere.IndexOf('&') > 0)
                        pageinfo.StrSearchWhere += "&typeId=" + typeid;
                    else
                        pageinfo.StrSearchWhere += "typeId=" + typeid;
                }
            }
            else
            {
                if (config.BogusStatic)
                {
                    pageinfo.StrSearchWhere += "-";
                }
            }


            strSearchKey += "-";
            if (areaid > 0)
            {
                strSearchKey += "" + areaid;

                //判断地区栏目
                Area area = new Area();
                // The area filter uses the id list returned by GetSubIds. An empty result leaves
                // the query unrestricted by area, while the URL still carries areaid.
                string strSubIds = area.GetSubIds(areaid);
                if (strSubIds != "")
                {
                    strWhere = strWhere + " and WorkAreaID in(" + strSubIds + ")";
                }


                if (config.BogusStatic)
                {
                    pageinfo.StrSearchWhere += "-" + areaid;
                }
                else
                {
                    pageinfo.StrSearchWhere += "&areaId=" + areaid;
                }
            }
            else
            {
                if (config.BogusStatic)
                {
                    pageinfo.StrSearchWhere += "-";
                }
            }


            strSearchKey += "-";
            if (date > 0)
            {
                strSearchKey += "" + date;
                string shortdate = "";
                string dateEdd = "";

                // The range always ends tomorrow. date 1 covers today and tomorrow, and date 7
                // runs from seven days ago to tomorrow. Both bounds come from ToShortDateString,
                // so their format follows the server's current culture.
                if (date == 1)
                {

                    shortdate = DateTime.Now.ToShortDateString();
                    dateEdd = DateTime.Now.AddDays(1).ToShortDateString();
                }
                else
                {
                    shortdate = DateTime.Now.AddDays(date * -1).ToShortDateString();
                    dateEdd = DateTime.Now.AddDays(1).ToShortDateString();
                }


                strWhere = strWhere + " and EI_AddDate between '" + shortdate + "' and '" + dateEdd + "' ";

                if (config.BogusStatic)
                {
                    pageinfo.StrSearchWhere += "-" + date;
                }
                else
                {
                    if (pageinfo.StrSearchWhere.IndexOf('&') > 0)
                        pageinfo.StrSearchWhere += "&date=" + date;
                    else
                        pageinfo.StrSearchWhere += "date=" + date;
                }
            }
            else
            {
                if (config.BogusStatic)
                {
                    pageinfo.StrSearchWhere += "-";

                }
            }



            strSearchKey += "-";
            if (jobType>=0)
            {
                // jobType 0 maps EI_Type to "兼职", and any positive value maps it to "全职".
                string strJType = "全职";

                if (jobType == 0)
                {
                    strJType = "兼职";
                }

                strSearchKey += "" + jobType;
                strWhere = strWhere + " and EI_Type = '" + strJType + "'";

                if (config.BogusStatic)
                {
                    pageinfo.StrSearchWhere += "-" + jobType;
                }
                else
                {
                    if (pageinfo.StrSearchWhere.IndexOf('&') > 0)
                        pageinfo.StrSearchWhere += "&jobtype=" + jobType;
                    else
                        pageinfo.StrSearchWhere += "jobtype=" + jobType;
                }
            }
            else
            {
                if (config.BogusStatic)
                {
                    pageinfo.StrSearchWhere += "-";
                }
            }

            strSearchKey += "-";
            if (keyword != "")
            {
                strSearchKey += keyword;

                
                if (keyword != "")
                {
                    // Single quotes are doubled so the term stays inside the SQL string literal. A
                    // second term adds another LIKE, so both terms must appear in EI_Job.
                    strWhere = strWhere + " and EI_Job like '%" + searchKey.Replace("'", "''") + "%'";

                    strWhere += "" == searchKey2 ? "" : " and EI_Job like '%" + searchKey2.Replace("'", "''") + "%'";
                }

                if (config.BogusStatic)
                {
                    // The URL forms carry the unsplit keyword, comma included, not the separate
                    // terms.
                    pageinfo.StrSearchWhere += "-" + keyword;
                }
                else
                {
                    if (pageinfo.StrSearchWhere.IndexOf('&') > 0)
                        pageinfo.StrSearchWhere += "&keyword=" + keyword;
                    else
                        pageinfo.StrSearchWhere += "keyword=" + keyword;
                }
            }
            else
            {
                if (config.BogusStatic)
                {
                    pageinfo.StrSearchWhere += "-";
                }
            }



            // Page size and page index slots exist only in pseudo-static mode. strSearchKey always
            // gets the "{p}" placeholder here, while StrSearchWhere gets the actual index only
            // when pageindex was in the query string.
            if (config.BogusStatic)
            {
                if (pageSize > 0)
                {
                    strSearchKey += "-" + pageinfo.PageSize;
                    pageinfo.StrSearchWhere += "-" + pageinfo.PageSize;
                }
                else
                {
                    strSearchKey += "-";
                    pageinfo.StrSearchWhere += "-";
                }

                if (XYRequest.GetQueryString("pageindex") != "")
                {
                    strSearchKey += "-{p}";
                    pageinfo.StrSearchWhere += "-" + pageinfo.PageIndex;
                }
                else
                {
                    strSearchKey += "-{p}";
                    pageinfo.StrSearchWhere += "-";
                }
            }


            strSearchKey += "-";
            if (custom != "")
            {
                strSearchKey += custom;

                   if (config.BogusStatic)
                   {
                       pageinfo.StrSearchWhere += "-" + custom;
                   }
                   else
                   {
                       pageinfo.StrSearchWhere += "&custom=" + custom;
                   }
            }
            else
            {
                if (config.BogusStatic)
                {
                    pageinfo.StrSearchWhere += "-";
                }
            }

            pageinfo.StrPageSeachWhere = strWhere;

            if (config.BogusStatic)
            {
                // Example: typeid 5, date 3 and keyword "java", with nothing else set, give
                // strSearchKey "-5--3--java--{p}-", which is URL-encoded after "job/list".
                pageinfo.PageURL = config.WebURL + "job/list" + Utils.UrlEncode(strSearchKey);
            }
            else
            {
                pageinfo.PageURL = HttpContext.Current.Request.RawUrl;
                // IndexOf is case-sensitive, so only a lowercase "pageindex" is found. Removal
                // starts at the character before it (the "?" or "&") and runs to the end, so
                // "/job/list.aspx?typeId=5&pageindex=2" becomes "/job/list.aspx?typeId=5" and any
                // later parameter is dropped as well.
                if (pageinfo.PageURL.IndexOf("pageindex") > 0)
                {
                    pageinfo.PageURL = pageinfo.PageURL.Remove(pageinfo.PageURL.IndexOf("pageindex") - 1, pageinfo.PageURL.Substring(pageinfo.PageURL.IndexOf("pageindex")).Length + 1);
                }
            }

            pageinfo.OnLoadEvents += "SetJobSearchDefaultValue();";
        }
    }
}
