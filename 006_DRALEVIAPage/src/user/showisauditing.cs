/*
 * Shows a signed-in user's unexpired shows that are still awaiting audit, with counts by audit
 * state and a delete action, all run from the constructor. The user id comes from the U_ID cookie.
 * An empty cookie only produces a login message with an immediate refresh to the login page. A GET
 * calls usershowisauditing, which fills the count fields, the paging settings and DTS. A POST may
 * delete selected shows, keeping only the IDs that OwnedShowIDs confirms, and then reloads the
 * data; a search post reloads it too.
 */
using System;
using System.Web;
using DRALEVIA.Template;
using DRALEVIA.Core;
using DRALEVIA.Model;
using DRALEVIA.Business;
using DRALEVIA.Configuration;
using System.Data;
namespace DRALEVIA.Page.user
{
	public class showisauditing : BasePage
	{
		public int summessage;
		public DataTable DTS;
		public int supplyinfocount;
		public int showlistdatedcount;
		/// <summary>
		/// IsAuditedCount receives the count of rows whose A_IsAudited is null, AuditedCount those
		/// at 1 and IsNotAuditedCount those at 0, each limited to the user's unexpired shows.
		/// </summary>
		public string AuditedCount="";
		public string IsNotAuditedCount="";
		public string IsAuditedCount="";
		/// <summary>
		/// Set to "1" only on a GET whose user record has an empty UI_Name; otherwise it stays
		/// empty.
		/// </summary>
		public string ui_name="";
		public string number="";
		public string audt="";
		public showisauditing()
		{
			pageinfo.OnLoadEvents="businessinfo();";
			pageinfo.PageTitle=moduleConfig.GetItem("exhibition").CName+"列表";
			if(Utils.GetCookie("U_ID").ToString()!="")
			{
				if(!DRALEVIA.Core.XYRequest.IsPost())
				{
					DRALEVIA.Business.UserInfo userinfo = new DRALEVIA.Business.UserInfo();
					DRALEVIA.Model.UserInfo userinfos = userinfo.GetItem(System.Convert.ToInt64(Utils.GetCookie("U_ID")));
					if(userinfos!=null)
					{
						if(userinfos.UI_Name.ToString()=="")
						{
							ui_name="1";
						}
					}
					SetUserInfo(System.Convert.ToInt64(Utils.GetCookie("U_ID")));
					usershowisauditing(System.Convert.ToInt64(Utils.GetCookie("U_ID")));
				}
				else
				{
					SetUserInfo(System.Convert.ToInt64(Utils.GetCookie("U_ID")));
					if (DRALEVIA.Core.XYRequest.GetFormString("show") == "删除")
					{
						// Only IDs that parse and belong to this user survive, so the attachment
						// lookup and Delete below receive no other user's IDs.
						string sd_id=OwnedShowIDs(DRALEVIA.Core.XYRequest.GetFormString("SD_ID"),System.Convert.ToInt64(Utils.GetCookie("U_ID")));
						if(sd_id!="")
						{
							int itemnumber=0;
							DRALEVIA.Business.Attachment at = new DRALEVIA.Business.Attachment();
							DRALEVIA.Business.Server ss= new DRALEVIA.Business.Server();
							DRALEVIA.Model.ServerInfo server = new DRALEVIA.Model.ServerInfo();
							server=ss.GetItem(new DRALEVIA.Business.Server().GetCurrentServerID());
							DataTable dt=at.GetDataTable(sd_id.ToString(),"i_ShowInfo");
							if (dt.Rows.Count>0)
							{
								for(int i=0;i<dt.Rows.Count;i++)
								{
									string deletefilepath=dt.Rows[i]["At_Path"].ToString().Substring(13);
									// The disk path is the server's S_Path followed by At_Path
									// with its first 13 characters dropped; missing files are
									// skipped, and files are removed before the rows are deleted.
									if(System.IO.File.Exists(server.S_Path.ToString()+dt.Rows[i]["At_Path"].ToString().Substring(13)))
									{
										System.IO.File.Delete(server.S_Path.ToString()+dt.Rows[i]["At_Path"].ToString().Substring(13));
									}
								}
							}
							DRALEVIA.Business.Show suppiy=new DRALEVIA.Business.Show();
							itemnumber=suppiy.Delete((sd_id.ToString()));
							// Any non-negative result from Delete counts as success; in both
							// outcomes the link, the 2-second refresh and MsgboxURL lead back to
							// this page.
							if(itemnumber>=0)
							{
								pageinfo.PageError=1;
								pageinfo.MsgboxText="<a href=\"" +config.WebURL+"user/showisauditing."+config.Suffix+"\">删除成功，2秒钟自动跳转如果没有跳转请点此处！</a>";
								pageinfo.Meta=pageinfo.Meta+"<meta http-equiv=refresh content=\"2; url="+config.WebURL + "user/showisauditing."+config.Suffix+"\"> ";
								pageinfo.MsgboxURL=""+config.WebURL + "user/showisauditing."+config.Suffix+"";
							}
							else
							{
								pageinfo.PageError=1;
								pageinfo.MsgboxText="<a href=\"" +config.WebURL+"user/showisauditing."+config.Suffix+"\">删除失败，2秒钟自动跳转如果没有跳转请点此处！</a>";
								pageinfo.Meta=pageinfo.Meta+"<meta http-equiv=refresh content=\"2; url="+config.WebURL + "user/showisauditing."+config.Suffix+"\"> ";
								pageinfo.MsgboxURL=""+config.WebURL + "user/showisauditing."+config.Suffix+"";
							}
							// Reloads the counts and the list so the page shows the state after
							// deletion.
							usershowisauditing(System.Convert.ToInt64(Utils.GetCookie("U_ID")));
						}
					}
					//跳转到查询页面
					if (DRALEVIA.Core.XYRequest.GetFormString("submit_search") == "查询")
					{
						usershowisauditing(System.Convert.ToInt64(Utils.GetCookie("U_ID")));
					}
				}
			}
			else
			{
				pageinfo.PageError=1;
				pageinfo.MsgboxText="<a href=\"" +config.WebURL+"login."+config.Suffix+"\">您还没有登录！！</a>";
				pageinfo.Meta=pageinfo.Meta+"<meta http-equiv=refresh content=\"0; url="+config.WebURL+"login."+config.Suffix+"\"> ";
			}
		}
		/// <summary>
		/// Builds a comma list of the given IDs that the user owns: each item is trimmed and
		/// parsed, and kept only if XYV_ShowInfo has a row with that SHI_ID and U_ID. For "5, x,7"
		/// where only 5 is the user's, the result is "5"; duplicates are kept, and empty input
		/// gives an empty string.
		/// </summary>
		private string OwnedShowIDs(string ids, long U_ID)
		{
			string owned="";
			foreach(string item in ids.Split(','))
			{
				long showid=0;
				if(long.TryParse(item.Trim(), out showid) && Function.GetDataTable(" where SHI_ID="+showid+" and U_ID="+U_ID.ToString(),"","XYV_ShowInfo").Rows.Count>0)
				{
					owned=owned+(owned==""?"":",")+showid.ToString();
				}
			}
			return owned;
		}
		public void usershowisauditing(long U_ID)
		{
			//已审核数
			this.AuditedCount=DRALEVIA.Core.Function.GetRows(" XYV_ShowInfo ",
				"SHI_ID"," where SHI_InfoEndTime>'"+System.DateTime.Now+"' and  A_IsAudited=1 and U_ID="+U_ID.ToString()).ToString();
			//待审核数
			this.IsAuditedCount=DRALEVIA.Core.Function.GetRows(" XYV_ShowInfo ",
				"SHI_ID"," where SHI_InfoEndTime>'"+System.DateTime.Now+"' and  A_IsAudited is null and U_ID="+U_ID.ToString()).ToString();
			//未通过审核数
			this.IsNotAuditedCount=DRALEVIA.Core.Function.GetRows(" XYV_ShowInfo ",
				"SHI_ID"," where SHI_InfoEndTime>'"+System.DateTime.Now+"' and  A_IsAudited=0 and U_ID="+U_ID.ToString()).ToString();
			pageinfo.PageSize=20;
			//query
			string condition=" where SHI_InfoEndTime>'"+System.DateTime.Now+"' and A_IsAudited is null and U_ID="+U_ID.ToString()+"";
			if(""!=DRALEVIA.Core.XYRequest.GetFormString("productname"))
			{
				condition=condition+" and SHI_Title like '%"+DRALEVIA.Core.XYRequest.GetFormString("productname").Replace("'","''")+"%'";
			}
			pageinfo.PageCount=DRALEVIA.Core.Function.GetRows(" XYV_ShowInfo ",
				"SHI_ID",condition);
			pageinfo.PageIndex=DRALEVIA.Core.XYRequest.GetInt("PageIndex",1);
			this.FPage(pageinfo.PageIndex,""+config.WebURL+"user/showisauditing."+config.Suffix+"",pageinfo.PageCount,pageinfo.PageSize);
			// Fetches only the requested page of rows, newest SHI_AddTime first, keyed on SHI_ID.
			DTS=DRALEVIA.Core.Function.GetPages(pageinfo.PageSize,pageinfo.PageIndex,condition," order by SHI_AddTime desc "," XYV_ShowInfo ","*"," SHI_ID ");
			//过期展会数量
			this.showlistdatedcount=DRALEVIA.Core.Function.GetRows("XYV_ShowInfo",
				"SHI_ID"," where SHI_InfoEndTime<'"+System.DateTime.Now+"' and U_ID="+U_ID.ToString());
		}
	}
}
