/*
 * Shows the signed-in member's demand records of one module that were rejected in review and have
 * not yet expired, with a count for each audit state, and deletes a posted selection. OnLoad picks
 * the module from the ename query value, runs a delete when one is posted, and then always calls
 * BindDate. BindDate calls InitParam, which reads the filter and page either from the posted
 * search form or from the pager's query string. It then builds the counts, the filter text and the
 * current page of rows.
 */
using System;
using System.Web;
using DRALEVIA.Core;
using DRALEVIA.Business;
using DRALEVIA.Template;
using DRALEVIA.Model;
using System.Data;
using DRALEVIA.Configuration;

namespace DRALEVIA.Page.user
{
	/// <summary>
	/// 会员发布的求购信息显示列表类
	/// </summary>
	public class buylistnotauditing : UserBasePage
	{
		public DataTable infolist;
		public string PauseCount = "";
		public int auditedcount = 0;
		public int notauditedcount = 0;
		public int auditingcount = 0;
		public int datedcount = 0;
		private string message = "";
		public int SumCount = 0;
		public int summessage = 0;


		protected string infotype = "all";
		protected string key = "";
		public ModuleInfo module;
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			pageinfo.OnLoadEvents = "businessinfo();";


            string data_ename = "";
            data_ename = XYRequest.GetQueryString("ename");
            if (data_ename == "")
            {
                // A missing ename falls back to machining, and the module entry it names supplies
                // the page title.
                data_ename = "machining";
            }
            pageinfo.ModuleFlag = data_ename;
            module = moduleConfig.GetItem(data_ename);
            pageinfo.PageTitle = moduleConfig.GetItem(data_ename).CName + "列表";

			if(XYRequest.IsPost())
			{
				string SupplyInfo = XYRequest.GetFormString("SupplyInfo");
				if(XYRequest.GetFormString("Supply") == "删除")
				{
					string SD_ID = XYRequest.GetFormString("SD_ID");
					// An empty SD_ID leaves idsValid false and message empty, so nothing is
					// deleted.
					bool idsValid = SD_ID != "";
					if(idsValid)
					{
						foreach(string idItem in SD_ID.Split(','))
						{
							long idValue;
							// Each id must parse as a long and match a row owned by this member in
							// this view. The first failure stops the loop and cancels the whole
							// deletion.
							if(!long.TryParse(idItem, out idValue) || Function.GetRows(" XYV_Demand ","SD_ID"," where SD_ID=" + idValue.ToString() + " and U_ID=" + userinfo.userid.ToString()) <= 0)
							{
								idsValid = false;
								message = "删除失败！";
								break;
							}
						}
					}
					if(idsValid)
					{
						Demand Del = new Demand();
						int result = 0;
						result = Del.Deletes(SD_ID);
						if(result >= 0)
						{
							message = "删除成功！";
						}
						else
						{
							message = "删除失败！";
						}
					}
					
					string returnstr = "<a href=\"" + config.WebURL + "user/buylistnotauditing." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "\">" + message + "</a>";
					GotoMsgBoxPage(returnstr,config.WebURL + "user/buylistnotauditing." + config.Suffix + "?ename=" + pageinfo.ModuleFlag);
				}
				else if(XYRequest.GetFormString("submit_search") == "查询")
				{
					
				}
			}
			// Runs for every request, including a search post, whose form values InitParam picks
			// up.
			BindDate(userinfo.userid);

            

		}
		/// <summary>
		/// 初始化查询参数
		/// </summary>
		private void InitParam()
		{
			infotype = "all";
			if(XYRequest.IsPost())
			{
				infotype = XYRequest.GetFormString("infotype");
				key = XYRequest.GetFormString("key").Trim();
				// A posted search always starts again at page one.
				pageinfo.PageIndex = 1;
			}
			else
			{
				pageinfo.PageIndex = XYRequest.GetInt("PageIndex",1);
				infotype = XYRequest.GetQueryString("infotype");
				// The key arrives escaped by Utils.JSEscape in the pager links built in BindDate,
				// so it is unescaped here.
				key = Utils.JSunescape(XYRequest.GetQueryString("key")).Trim();
			}	
			pageinfo.PageSize = 20;
		}
		/// <summary>
		/// 绑定数据
		/// </summary>
		public void BindDate(long userID)
		{
			InitParam();
			// Single quotes are doubled because the module name is placed inside quoted SQL text;
			// O'X becomes O''X.
			string moduleName = (pageinfo.ModuleFlag ?? "").Replace("'", "''");

			//已审核数
			this.auditedcount = Function.GetRows(" XYV_Demand ","SD_ID"," where SD_EndDate>'" + DateTime.Now + "' and A_IsAudited=1 and U_ID=" + userID.ToString() + " and moduleName='" + moduleName + "'");
			//审核中数
			this.auditingcount = Function.GetRows(" XYV_Demand ","SD_ID"," where SD_EndDate>'" + DateTime.Now + "' and  A_IsAudited is null and U_ID=" + userID.ToString() + " and moduleName='" + moduleName + "'");
			//未通过审核数
			this.notauditedcount = Function.GetRows(" XYV_Demand ","SD_ID"," where SD_EndDate>'" + DateTime.Now + "' and A_IsAudited=0 and U_ID=" + userID.ToString() + " and moduleName='" + moduleName + "'");
			//过期发布的信息
			this.datedcount = Function.GetRows("XYV_Demand","SD_ID"," where SD_EndDate<'" + DateTime.Now + "' and U_ID=" + userID.ToString() + " and moduleName='" + moduleName + "'");

			//根据条件查询信息
			string strWhere = " where  SD_EndDate>'" + DateTime.Now + "'  and  A_IsAudited=0 and U_ID=" + userID.ToString() + " and moduleName='" + moduleName + "'";
			// The four counts compare the end date with the current time, written as text: audited
			// is 1, in review is null, rejected is 0, and the expired count ignores audit state.
			// The listed rows are limited like the rejected count, and infotype narrows them by
			// SD_Flag only when it parses as an integer.
			int flag;
			if(infotype != "" && infotype != "all" && int.TryParse(infotype, out flag))
			{
				strWhere = strWhere +  " and  SD_Flag=" + flag; 
			}
			if(key != "")
			{
				strWhere = strWhere +  "  and SD_Title like '%" + key.Replace("'", "''") + "%'"; 
			}
			
			// PageCount holds the number of matching rows, and SetPagination receives it as the
			// total record count.
			pageinfo.PageCount = Function.GetRows(" XYV_Demand ","SD_ID",strWhere);

			// The filter and key travel in the pager link, so later pages keep the same search.
			SetPagination(pageinfo.PageIndex, "" + config.WebURL + "user/buylistnotauditing." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "&infotype=" + infotype + "&key=" + Utils.JSEscape(key) + "", pageinfo.PageCount, pageinfo.PageSize);
			infolist = Function.GetPages(pageinfo.PageSize,pageinfo.PageIndex,strWhere, " order by SD_PublishDate  desc ", " XYV_Demand ", "SD_ID,SD_Title,At_Path,S_URL,SD_PublishDate,SD_IsSupply,SD_ClickNum,SD_Flag,MT_ID,MT_Name,SD_EndDate,SD_MessageNum", " SD_ID ");

		}
	}
}
