/*
 * Lists a member's supply-and-demand entries for one module that have not passed their end date
 * and have auditing state 0, along with counts per state for the page. The module comes from the
 * ename query value and defaults to offer. A GET binds the list directly. A POST either deletes
 * the posted SD_ID entries returned by OwnIds or rebinds the list when the search button was
 * pressed. BindData always runs InitParam first, which takes filter and page values from the form
 * on a POST and from the query string on a GET.
 */
using System;
using System.Data;

using DRALEVIA.Configuration;
using DRALEVIA.Core;
using DRALEVIA.Template;


namespace DRALEVIA.Page.user
{
	/// <summary>
	/// 列出我的各种供求信息
	/// </summary>
	public class supplynotauditing : UserBasePage
	{
		/// <summary>
		/// Filled by BindData: the first three counts cover entries not yet ended with
		/// AuditingState 1, null or 0, while datedcount covers ended entries in any state.
		/// </summary>
		public System.Data.DataTable infolist;
		public int auditedcount;
		public int auditingcount;
		public int notauditedcount;
		public int datedcount;
		protected string infotype = "all";
		protected string key = "";
		public string number = "";
		public string audt = "";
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
				ename = "offer";
			}

			pageinfo.ModuleFlag = ename;
			module = moduleConfig.GetItem(ename);

			pageinfo.PageTitle = moduleConfig.GetItem(ename).CName+"列表";

				
			if(!XYRequest.IsPost())
			{
				BindData(userinfo.userid);
				return;
			}
			else
			{
				string s = "";
				// The action is chosen by the text posted with the button: 删除 deletes and 查询
				// searches; any other post binds nothing.
				if(XYRequest.GetFormString("Supply") == "删除") //　删除生意信息
				{
					// OwnIds narrows the posted IDs; an empty result skips both the delete and the
					// message.
					string strInfoId = OwnIds(XYRequest.GetFormString("SD_ID"), "XYV_Supply", "SD_ID");

					if(strInfoId != "")
					{
						DRALEVIA.Business.Supply Supply = new DRALEVIA.Business.Supply();
						int _result = Supply.Deletes(strInfoId);

						if(_result >= 0)
						{
							s =　"删除成功！";
						}
						else
						{
							s = "删除失败！";
						}

						GotoMsgBoxPage("<a href=\"" + config.WebURL+"user/supplynotauditing."+ config.Suffix+ "?ename=" + pageinfo.ModuleFlag+ "\">" + s + "</a>",config.WebURL + "user/supplynotauditing."+ config.Suffix+ "?ename=" + pageinfo.ModuleFlag);
						BindData(userinfo.userid);
					}
				}
				else  //查询产品信息
				{
				
					if(XYRequest.GetFormString("submit_search") == "查询")
					{
						BindData(userinfo.userid);
					}

				}

			}
		}

		
		private void InitParam()
		{
			this.infotype = "all";
			if(XYRequest.IsPost())
			{
				this.infotype = XYRequest.GetFormString("infotype");
				this.key = XYRequest.GetFormString("key").Trim();
				// A search post restarts paging at page 1, while a GET takes PageIndex from the
				// query, with 1 as the default.
				pageinfo.PageIndex = 1;
			}
			else
			{
				pageinfo.PageIndex = XYRequest.GetInt("PageIndex",1);
				this.infotype = XYRequest.GetQueryString("infotype");
				// The paging links carry the key JS-escaped (see BindData), so it is unescaped
				// here.
				this.key = Utils.JSunescape(XYRequest.GetQueryString("key")).Trim();
			}
			pageinfo.PageSize = 20;
		}

		public void BindData(long userId)
		{
			InitParam();
			
			
			string field = " XYV_Supply ";
			// Single quotes are doubled because the module name and search key are spliced into
			// SQL text; infotype goes through MyConvert.GetInt64, so only a number is appended.
			string moduleName = (pageinfo.ModuleFlag ?? "").Replace("'", "''");
			auditedcount = Function.GetRows(field,"SD_ID"," where  SD_EndDate>'"+System.DateTime.Now +"' and  AuditingState=1 and U_ID=" + userId +" and ModuleName='"+moduleName+"'");
			auditingcount = Function.GetRows(field, "SD_ID", " where   SD_EndDate>'"+System.DateTime.Now +"' and AuditingState is null and U_ID=" + userId+" and ModuleName='"+moduleName+"'");
			notauditedcount = Function.GetRows(field, "SD_ID", " where   SD_EndDate>'"+System.DateTime.Now +"' and AuditingState=0 and U_ID=" + userId +" and ModuleName='"+moduleName+"'");
			datedcount= Function.GetRows("XYV_Supply","SD_ID"," where SD_EndDate<'" + DateTime.Now +"' and U_ID=" + userId +" and ModuleName='"+moduleName+"'");

			// The list filter compares against today's date without a time, whereas the counts
			// above use the current date and time.
			string tempWhere = " where SD_EndDate>'"+System.DateTime.Now.ToShortDateString()+"' and AuditingState=0 and U_ID=" + userId+" and ModuleName='"+moduleName+"'";
			if(infotype != "" && infotype != "all")
			{
				tempWhere += " and  SD_Flag=" + MyConvert.GetInt64(infotype);
			}
			if(key != "")
			{
				tempWhere += "  and SD_Title like '%" + key.Replace("'", "''") + "%'";
			}
			// PageCount holds the total number of matching rows, which SetPagination uses together
			// with PageSize to build the page links.
			pageinfo.PageCount = Function.GetRows(" XYV_Supply ","SD_ID", tempWhere);
			
			SetPagination(pageinfo.PageIndex,
				"" + config.WebURL+"user/supplynotauditing." + config.Suffix+ "?ename=" + pageinfo.ModuleFlag+ "&infotype=" + infotype + "&key=" + Utils.JSEscape(key), 
				pageinfo.PageCount, 
				pageinfo.PageSize);


			infolist = Function.GetPages(pageinfo.PageSize,
				pageinfo.PageIndex, 
				tempWhere,
				" order by SD_PublishDate desc "," XYV_Supply " , "SD_ID,SD_title,sd_publishdate,SD_Flag,SD_IsSupply,SD_ClickNum,isshop,SD_MessageNum,SD_EndDate,SD_Price,PT_Name,P_ID",
				" SD_ID ");
		}
		#endregion

		/// <summary>
		/// 设置显示不同的图片
		/// </summary>
		/// <param name="strInfoId"></param>
		/// <returns></returns>
		protected string infoimg = "";
		/// <summary>
		/// Converts the ID text with MyConvert.GetInt64 and passes it to the base overload together
		/// with the i_supply type.
		/// </summary>
		protected string GetInfoImgHref(string strInfoId)
		{
			long infoid = MyConvert.GetInt64(strInfoId);
			return GetInfoImgHref("i_supply",infoid);
		}
	}
}
