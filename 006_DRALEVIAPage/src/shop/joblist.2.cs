/*
 * Builds one shop's public job list. It runs only on a first (non-post) request that gives a
 * u_name and has shopuserinfo loaded. It fills the SEO fields from the "job" list template,
 * fetches one page of job rows for that shop user into infolist, and builds pagination links. The
 * page index read from the query feeds both the data query and SetPagination, and two config flags
 * choose the shape of the link base.
 */
using System;
using System.Data;

using DRALEVIA.Template;
using DRALEVIA.Business;
using DRALEVIA.Configuration;
using DRALEVIA.Core;

namespace DRALEVIA.Page.shop
{
	public class joblist : ShopBasePage
	{
		#region PageLoad和Init
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// When any condition fails, nothing is set, infolist stays the empty table created at
			// declaration, and SEO and paging keep their base values.
			if(!pageinfo.IsPost && DRALEVIA.Core.XYRequest.GetQueryString("u_name") != "" && shopuserinfo != null)
			{
				pageinfo.PageIndex = DRALEVIA.Core.XYRequest.GetQueryInt("pageindex",1);

				// Robots is set even without a template, but Title, Description and Keywords
				// change only when seoInfo exists. Example: unitname "Acme" and title template
				// "{keyword} jobs" give "Acme_Acme jobs".
				SEOInfo seoInfo = SEO.GetListPageSEO("job");
				seo.Robots = true;
				if(seoInfo != null)
				{
					seo.Title = shopuserinfo.unitname;
					seo.Title += "_" + seoInfo.Title.Replace("{keyword}",shopuserinfo.unitname);
					seo.Description = seoInfo.Description.Replace("{keyword}",shopuserinfo.unitname);
					seo.Keywords = seoInfo.Keywords.Replace("{keyword}",shopuserinfo.unitname);
				}

				
				// Keeps only rows with AuditingState 1 and EI_Puach '1' that belong to this shop's
				// user id.
				string strWhere = " AuditingState=1 and EI_Puach='1' and U_ID=" + shopuserinfo.userid;
				
				pageinfo.PageSize = shopConfig.JobPageSize;
				int totalRecord = 0;
				// Rows come newest first by EI_ID. totalRecord returns the count across all pages,
				// which pagination needs.
				infolist = DRALEVIA.Business.Utils.GetPaginationData("i_Engageinfo","EI_ID",
					" EI_ID,EI_Job,EI_Branch,EI_EndDate,EI_Type,EI_Request,EI_Number,EI_HtmlPage ",
					"EI_ID desc",
					strWhere,
					pageinfo.PageSize,
					pageinfo.PageIndex,
					out totalRecord);
				pageinfo.TotalRecord = totalRecord;
				// With BogusStatic, links end at ".../joblist" with no suffix. Otherwise the
				// suffix is added, and the non-domain form carries the shop in a u_name query
				// string. IsDomain puts loginname in front of DomainHost.
				if(config.BogusStatic)
				{
					if(config.IsDomain)
					{
						SetPagination(pageinfo.PageIndex,
							"http://" + shopuserinfo.loginname + pageinfo.DomainHost + "/" + "joblist",
							pageinfo.TotalRecord, 
							pageinfo.PageSize);
					}
					else
					{
						SetPagination(pageinfo.PageIndex,
							config.WebURL + "shop/" + shopuserinfo.loginname + "/" + "joblist",
							pageinfo.TotalRecord, 
							pageinfo.PageSize);
					}
				}
				else
				{
					if(config.IsDomain)
					{
						SetPagination(pageinfo.PageIndex,
							"http://" + shopuserinfo.loginname + pageinfo.DomainHost + "/" + "joblist" + "." + config.Suffix,
							pageinfo.TotalRecord, 
							pageinfo.PageSize);
					}
					else
					{
						SetPagination(pageinfo.PageIndex,
							config.WebURL + "shop/" + "joblist" + "."  + config.Suffix + "?u_name=" + shopuserinfo.loginname,
							pageinfo.TotalRecord, 
							pageinfo.PageSize);
					}
				}
			}
		}
		#endregion

		#region 变量,控件
		public DataTable infolist = new System.Data.DataTable();
		public FiltrateKeyWord filtrateKeyWordBLL = new FiltrateKeyWord();
		#endregion
	}
}
