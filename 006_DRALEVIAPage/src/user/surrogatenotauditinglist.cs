/*
 * Lists the signed-in member's service records of one module that were rejected in review and have
 * not expired, with a count for each audit state, and deletes a posted selection. The module comes
 * from the ename query value and defaults to service. BindData runs on a first request, after a
 * delete post and after a search post; any other post binds nothing. BindData calls InitParam for
 * the filter and page, then queries XYV_ServiceInfo for the counts, the total and the current
 * page, newest first.
 */
using System;
using System.Web;
using DRALEVIA.Core;
using DRALEVIA.Template;
using DRALEVIA.Business;
using DRALEVIA.Configuration;
using DRALEVIA.Model;
using System.Data;

namespace DRALEVIA.Page.user
{
	/// <summary>
	/// 会员发布的代办信息列表
	/// </summary>
	public class surrogatenotauditinglist : UserBasePage
	{
		public int auditedcount = 0;
		public int notauditedcount = 0;
		public int auditingcount = 0;
		public int datedcount = 0;
		public DataTable infolist;
		protected string infotype = "all";
		protected string key = "";
		protected ModuleInfo module;
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			pageinfo.OnLoadEvents = "businessinfo();";

            string data_ename = "";
            data_ename = XYRequest.GetQueryString("ename");
            if (data_ename == "")
            {
                data_ename = "service";
            }
            pageinfo.ModuleFlag = data_ename;
            module = moduleConfig.GetItem(data_ename);
            pageinfo.PageTitle = module.CName + "列表";
			if(!(XYRequest.IsPost()))
			{

				BindData();
			}
			else
			{
                string tipinfo = "";
				if(XYRequest.GetFormString("surrogate") == "删除")
				{
					string SD_ID = XYRequest.GetFormString("SD_ID");
					// OwnIds checks the posted ids against the member's rows in XYV_ServiceInfo by
					// S_ID. Its result replaces the list, and an empty result skips both the
					// deletion and the message box.
					SD_ID = OwnIds(SD_ID, "XYV_ServiceInfo", "S_ID");
					if(SD_ID != "")
					{
						int result = 0;
						result = new DRALEVIA.Business.ServiceInfo().Deletes(SD_ID);
						if(result >= 0)
						{
							tipinfo = "删除成功！";
						}
						else
						{
							tipinfo = "删除失败！";
						}
						string returnstr = "<a href=\"" + config.WebURL + "user/surrogatenotauditinglist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "\">" + tipinfo + "</a>";
						GotoMsgBoxPage(returnstr,config.WebURL + "user/surrogatenotauditinglist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag);
					}
					// Rebinds the list after the delete attempt, also when OwnIds left nothing to
					// delete.
					BindData();
				}
				else if(XYRequest.GetFormString("submit_search") == "查询")
				{
					BindData();
				}
				
			}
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
				// A posted search or delete goes back to page one and drops the current paged
				// position.
				pageinfo.PageIndex = 1;
			}
			else
			{
				pageinfo.PageIndex = XYRequest.GetInt("PageIndex",1);
				infotype = XYRequest.GetQueryString("infotype");
				// Unescaped because BindData writes the key into the pager links with
				// Utils.JSEscape.
				key = Utils.JSunescape(XYRequest.GetQueryString("key")).Trim();
			}	
			pageinfo.PageSize = 20;
		}
		/// <summary>
		/// 绑定数据
		/// </summary>
		public void BindData()
		{
			InitParam();
			// Quotes are doubled because the name sits inside quoted SQL text.
			string moduleName = (pageinfo.ModuleFlag ?? "").Replace("'", "''");

			//已审核数
			this.auditedcount = Function.GetRows(" XYV_ServiceInfo ","S_ID"," where S_EndTime>'" + DateTime.Now + "' and A_IsAudited=1 and U_ID=" + userinfo.userid + " and ModuleName='" + moduleName + "'");
			//审核中数
			this.auditingcount = Function.GetRows(" XYV_ServiceInfo ","S_ID"," where  S_EndTime>'" + DateTime.Now + "' and A_IsAudited is null and U_ID=" + userinfo.userid + " and ModuleName='" + moduleName + "'");
			//未通过审核数
			this.notauditedcount = Function.GetRows(" XYV_ServiceInfo ","S_ID"," where S_EndTime>'" + DateTime.Now + "' and A_IsAudited=0 and U_ID=" + userinfo.userid + " and ModuleName='" + moduleName + "'");
			//所有过期发布的信息
			this.datedcount = Function.GetRows("XYV_ServiceInfo","S_ID"," where S_EndTime<'" + DateTime.Now + "' and U_ID=" + userinfo.userid + " and ModuleName='" + moduleName + "'");
			//根据条件查询信息
			string strWhere = " where S_EndTime>'" + DateTime.Now + "' and A_IsAudited=0 and U_ID=" + userinfo.userid + " and ModuleName='" + moduleName + "'";
			int flag;
			// infotype narrows the rows by S_Flag only when it parses as an integer; "all", an
			// empty value or other text keeps every flag.
			if(infotype != "" && infotype != "all" && int.TryParse(infotype, out flag))
			{
				strWhere = strWhere +  " and  S_Flag=" + flag; 
			}
			if(key != "")
			{
				// The like pattern doubles quotes, so the key a'b becomes '%a''b%'.
				strWhere = strWhere +  "  and S_Title like '%" + key.Replace("'", "''") + "%'"; 
			}

			// Total matching rows, passed to SetPagination as the record count.
			pageinfo.PageCount = Function.GetRows(" XYV_ServiceInfo ","S_ID",strWhere);

			SetPagination(pageinfo.PageIndex, "" + config.WebURL + "user/surrogatenotauditinglist." + config.Suffix + "?ename=" + pageinfo.ModuleFlag + "&infotype=" + infotype + "&key=" + Utils.JSEscape(key) + "", pageinfo.PageCount, pageinfo.PageSize);
			infolist = Function.GetPages(pageinfo.PageSize,pageinfo.PageIndex,strWhere, " order by S_AddTime desc ", " XYV_ServiceInfo ", "At_Path,S_URL,S_Title,S_ID,S_Flag,S_AddTime,S_Pause,S_ClickNum,S_MessageNum,ST_ID,S_EndTime,ST_Name", " S_ID ");
		}
	}
}
