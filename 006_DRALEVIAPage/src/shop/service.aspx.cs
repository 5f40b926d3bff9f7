/*
 * Lists, one page at a time, the service entries of the shop owner named by u_name that have
 * S_Pause=1 and A_IsAudited=1 in the shop's service module. The record count and the page fetch
 * use the same where clause. The pagination links take one of four URL forms, depending on the
 * static-URL and per-shop-domain settings.
 */
using System;
using System.Data;
using DRALEVIA.Core;
using DRALEVIA.Label;
using DRALEVIA.Business;
using DRALEVIA.Configuration;
using DRALEVIA.Model;
namespace DRALEVIA.Page.shop
{
	/// <summary>
	/// service 的摘要说明。
	/// </summary>
	public class service :ShopBasePage
	{
		public DataTable infolist	= new DataTable();
		public FiltrateKeyWord filtrateKeyWordBLL =new FiltrateKeyWord();
		protected ModuleInfo module;
		protected override void OnLoad(EventArgs e)
		{

			base.OnLoad(e);

			if(!XYRequest.GetQueryString("u_name").Equals(""))
			{
			
				#region 默认处理

				string flag="";

				flag=base.GetCurrentModuleName("service");

				pageinfo.ModuleFlag=flag;

				module=moduleConfig.GetItem(flag);

				InitInfoLinkList(flag);

				module=moduleConfig.GetItem(flag);

				#endregion

				if(shopuserinfo != null)
				{

					this.pageinfo.PageIndex = XYRequest.GetInt("pageindex", 1);

					pageinfo.PageSize=shopConfig.InfoPageSize;

					// Single quotes in the module name are doubled before it goes into the SQL
					// text.
					string sqlwhere=" U_ID="+shopuserinfo.userid+" and S_Pause=1 and A_IsAudited=1 and moduleName='"+(flag ?? "").Replace("'","''")+"'";

					pageinfo.TotalRecord=Business.Utils.GetTotalRecotd(" XYV_ServiceInfo ","S_ID",sqlwhere);

					// BogusStatic selects path-style links. IsDomain selects a host made of the
					// shop's login name plus DomainHost.
					if(config.BogusStatic)
					{
						if(config.IsDomain==true)
						{
							base.SetPagination(pageinfo.PageIndex,"http://"+ shopuserinfo.loginname+pageinfo.DomainHost+"/service",pageinfo.TotalRecord,pageinfo.PageSize);
						}else
						{
							base.SetPagination(pageinfo.PageIndex,config.WebURL+"shop/"+shopuserinfo.loginname+"/service",pageinfo.TotalRecord,pageinfo.PageSize);
						}
				
					}else
					{
						if(config.IsDomain== true)
						{
							base.SetPagination(pageinfo.PageIndex,"http://"+shopuserinfo.loginname+pageinfo.DomainHost+"/service."+config.Suffix,pageinfo.TotalRecord,pageinfo.PageSize);
						}else
						{
							base.SetPagination(pageinfo.PageIndex,config.WebURL+"shop/service."+config.Suffix+"?u_name="+shopuserinfo.loginname,pageinfo.TotalRecord,pageinfo.PageSize);
						}
				
					}

					// Rows come back sorted by S_Addtime ascending, oldest first.
					infolist=Business.Utils.GetPaginationData("XYV_ServiceInfo"," S_ID,S_Title,S_HTMLPage,S_Content,S_Addtime,S_URL,At_Path,S_Flag ","S_Addtime",OrderType.ASC,sqlwhere,pageinfo.PageSize,this.pageinfo.PageIndex);
				}
			}

		}

	}
}
