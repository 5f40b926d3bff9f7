/*
 * Lists a member's service items for one module, chosen by ename with "service" as the default,
 * that are unexpired and have a null AuditingState, which is the in-audit set. Status counters are
 * filled alongside the list. A first request binds the list. A postback either deletes the posted
 * SD_ID value through ServiceInfo.Deletes and goes to a message page, or rebinds when the search
 * button was pressed. BindData calls InitParam for filters and the page index, then counts rows,
 * builds pagination links that carry the filters, and fetches one page ordered by S_AddTime.
 */
using System;
using System.Data;

using DRALEVIA.Configuration;
using DRALEVIA.Core;
using DRALEVIA.Plugin.Payment;
using DRALEVIA.Template;

namespace DRALEVIA.Page.user
{
	/// <summary>
	/// 列出我的各种代办信息
	/// </summary>
	public class surrogateisauditinglist : UserBasePage
	{
		public int  auditedcount;//已经通过
		public int notauditedcount;//未审核
		public int  auditingcount;//审核中
		public int datedcount;//已过期
		public System.Data.DataTable infolist;
		protected string infotype = "all";
		protected string key = "";
		protected ModuleInfo module;

		#region PageLoad和init
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			pageinfo.OnLoadEvents = "businessinfo();";
			string ename = "";
			ename  = XYRequest.GetQueryString("ename");
			if(ename == "")
			{
				ename = "service";
			}

			pageinfo.ModuleFlag = ename;

			module = moduleConfig.GetItem(ename);
			pageinfo.PageTitle = module.CName+"列表";

			if(!XYRequest.IsPost())
			{
				BindData();
				return;
			}
			else
			{
				string s = "";
				// The button is matched by its literal caption text. The ids are read from the
				// SD_ID field even though this page handles service items.
				if(XYRequest.GetFormString("surrogate") == "删除") //　删除生意信息
				{
					string strInfoId = XYRequest.GetFormString("SD_ID");

					if(strInfoId != "")
					{
						int _result = new DRALEVIA.Business.ServiceInfo().Deletes(strInfoId);

						if(_result >= 0)
						{
							s =　"删除成功！";
						}
						else
						{
							s = "删除失败！";
						}

						GotoMsgBoxPage("<a href=\"" + config.WebURL+"user/surrogateisauditinglist."+ config.Suffix+ "?ename=" + pageinfo.ModuleFlag+ "\">" + s + "</a>",config.WebURL + "user/surrogateisauditinglist."+ config.Suffix+ "?ename=" + pageinfo.ModuleFlag);
						BindData();
					}
				}
				else  //查询产品信息
				{
				
					if(XYRequest.GetFormString("submit_search") == "查询")
					{
						BindData();
					}

				}

			}
		}

		
		private void InitParam()
		{
			this.infotype = "all";
			// A search postback resets to page 1. Page links use the query string, where key is
			// unescaped to match the JSEscape used when building the link.
			if(XYRequest.IsPost())
			{
				this.infotype = XYRequest.GetFormString("infotype");
				this.key = XYRequest.GetFormString("key").Trim();
				pageinfo.PageIndex = 1;
			}
			else
			{
				pageinfo.PageIndex = XYRequest.GetInt("PageIndex",1);
				this.infotype = XYRequest.GetQueryString("infotype");
				this.key = Utils.JSunescape(XYRequest.GetQueryString("key")).Trim();
			}
			pageinfo.PageSize = 20;
		}

		public  void BindData()
		{

			InitParam();
			string field = " XYV_ServiceInfo ";
            string ids = "S_ID";
			// Doubling quotes keeps the module name inside its SQL literal. For example, o'x
			// becomes o''x.
			string moduleName = (pageinfo.ModuleFlag ?? "").Replace("'", "''");
			// Counters for unexpired items by state: 1 approved, null in audit, 0 not approved.
			// The last counter takes any state with S_EndTime already past.
			auditedcount = Function.GetRows(field,ids," where  S_EndTime>'"+System.DateTime.Now +"' and AuditingState=1 and U_ID=" + userinfo.userid +" and moduleName='"+moduleName+"'");
			auditingcount = Function.GetRows(field,ids, " where S_EndTime>'"+System.DateTime.Now +"' and AuditingState is null and U_ID=" + userinfo.userid+" and moduleName='"+moduleName+"'");
			notauditedcount = Function.GetRows(field,ids," where S_EndTime>'"+System.DateTime.Now +"' and AuditingState=0 and U_ID=" + userinfo.userid +" and moduleName='"+moduleName+"'");
			datedcount= Function.GetRows("XYV_ServiceInfo","S_ID"," where S_EndTime<'" + DateTime.Now +"' and U_ID=" + userinfo.userid +" and moduleName='"+moduleName+"'");

			// Uses the same filter as auditingcount, narrowed further by the optional type and
			// title search.
			string tempWhere = " where S_EndTime>'"+System.DateTime.Now+"' and  AuditingState is null and U_ID=" + userinfo.userid+" and moduleName='"+moduleName+"'";
			if(infotype != "" && infotype != "all")
			{
				tempWhere += " and  S_Flag=" + MyConvert.GetInt64(infotype);
			}
			if(key != "")
			{
				tempWhere += "  and S_Title like '%" + key.Replace("'", "''") + "%'";
			}
			// Total matching rows, not a page count. SetPagination takes it as the total.
			pageinfo.PageCount = Function.GetRows(" XYV_ServiceInfo ",ids, tempWhere);
			SetPagination(pageinfo.PageIndex,
				"" + config.WebURL+"user/surrogateisauditinglist." + config.Suffix+ "?ename=" + pageinfo.ModuleFlag+ "&infotype=" + infotype + "&key=" + Utils.JSEscape(key), 
				pageinfo.PageCount, 
				pageinfo.PageSize);

			infolist = Function.GetPages(pageinfo.PageSize,
				pageinfo.PageIndex, 
				tempWhere,
				" order by S_AddTime desc "," XYV_ServiceInfo " ,"S_Title,S_ID,S_Flag,S_AddTime,S_Pause,S_ClickNum,S_MessageNum,ST_ID,S_EndTime,ST_Name",
				" S_ID ");
			
		}
		#endregion

		/// <summary>
		/// 获取信息前的图片url信息
		/// </summary>
		/// <param name="strInfoId"></param>
		/// <returns></returns>
		protected string infoimg = "";
		/// <summary>
		/// Passes the text id, turned into a number, and the i_serviceinfo table to the base
		/// helper.
		/// </summary>
		protected string GetInfoImgHref(string strInfoId)
		{
			long infoid = MyConvert.GetInt64(strInfoId);
			return GetInfoImgHref("i_serviceinfo",infoid);
		}
	}
}
