/*
 * Sets the news index page's SEO title, description, keywords and robots flag on first load. The
 * values come from the configured entry for "news" when one exists; otherwise only a fixed title
 * is set.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using DRALEVIA.Base;
using DRALEVIA.Core;
using DRALEVIA.Business;
using DRALEVIA.Configuration;
using DRALEVIA.Cache;
using DRALEVIA.Template;
using DRALEVIA.Model;
using DRALEVIA.Common;
using DRALEVIA.Enums;
namespace  DRALEVIA.Page.news
{

public class index :ForeBasePage
{
		protected override void OnLoad(EventArgs e)
		{

				
		base.OnLoad(e);		
			if(!pageinfo.IsPost)
			{
				DRALEVIA.Configuration.SEOInfo tmp_SEO=SEO.GetIndexPageSEO("news");
				if(tmp_SEO!=null)
				{
					seo.Title=tmp_SEO.Title;
					seo.Description=tmp_SEO.Description;
					seo.Keywords=tmp_SEO.Keywords;
					seo.Robots=tmp_SEO.IsRobots;
				}
				else
				{
					seo.Title="资讯信息";
				}
			}
	
		}
}
}
