/*
 * Code-behind for a signed-in member's list of their own exhibition entries, with bulk actions on
 * them. The constructor resolves the member from cookies. A GET request fills the list directly. A
 * POST request first runs one action on the comma-separated SD_ID field (delete, enable or pause),
 * then refills the list. Every action reports through pageinfo's message box and a 2-second meta
 * refresh back to this page. usershowlist sets the status counters and the paged DataTable that
 * the template reads.
 */
using System;
using System.Web;
using DRALEVIA.Template;
using DRALEVIA.Core;
using DRALEVIA.Model;
using DRALEVIA.Business;
using System.Data;
using System.IO;
using DRALEVIA.Configuration;
using System.Data.SqlClient;
namespace DRALEVIA.Page.user
{
	public class showlist : BasePage
	{
		/// <summary>
		/// Holds only the current page of audited, unexpired entries. It is set only by
		/// usershowlist, so a request that never reaches that call leaves it null.
		/// </summary>
		public DataTable DT;
		public int summessage;
		public int supplyinfocount;
		public int showlistdatedcount;
		public string AuditedCount="";
		public string IsNotAuditedCount="";
		public string IsAuditedCount="";
		public string ui_name="";
		public string number="";
		public string audt="";
		// 登录会员的编号：CheckUser 核对过 Cookie 中的 UserId 与 PassWord，未登录时为空
		private string loginuserid = CheckUser.CheckUserLogin() ? Utils.GetCookie("UserId") : "";
		public showlist()
		{
			pageinfo.OnLoadEvents="businessinfo();";
			pageinfo.PageTitle=moduleConfig.GetItem("exhibition").CName+"列表";
			if(loginuserid.ToString()!="")
			{
				if(!DRALEVIA.Core.XYRequest.IsPost())
				{
					DRALEVIA.Business.UserInfo userinfo = new DRALEVIA.Business.UserInfo();
					DRALEVIA.Model.UserInfo userinfos = userinfo.GetItem(System.Convert.ToInt64(loginuserid));
					if(userinfos!=null)
					{
						// A value of "1" tells the template that the member's profile has no name
						// filled in yet.
						if(userinfos.UI_Name.ToString()=="")
						{
							ui_name="1";
						}
					}
					SetUserInfo(System.Convert.ToInt64(loginuserid));
					usershowlist(System.Convert.ToInt64(loginuserid));
				}
				else
				{
					SetUserInfo(System.Convert.ToInt64(loginuserid));
					if (DRALEVIA.Core.XYRequest.GetFormString("show") == "删除")
					{
						// Keeps only the ids that belong to this member. The value then serves
						// both to find attachments and to delete, so foreign or malformed ids are
						// never passed to either.
						string sd_id=OwnedShowIDs(DRALEVIA.Core.XYRequest.GetFormString("SD_ID"),System.Convert.ToInt64(loginuserid));
						if(sd_id!="")
						{
							int itemnumber=0;
							DRALEVIA.Business.Attachment at = new DRALEVIA.Business.Attachment();
							DRALEVIA.Business.Server ss= new DRALEVIA.Business.Server();
							DRALEVIA.Model.ServerInfo server = new DRALEVIA.Model.ServerInfo();
							server =ss.GetItem(ss.GetCurrentServerID());
							// Physical attachment files are removed from disk before the entry
							// rows are deleted.
							DataTable dt=at.GetDataTable(sd_id.ToString(),"i_ShowInfo");
							if (dt.Rows.Count>0)
							{
								for(int i=0;i<dt.Rows.Count;i++)
								{
									// The first 13 characters of At_Path are dropped and the rest
									// is appended to the current server's S_Path. A path shorter
									// than 13 characters makes Substring throw.
									string deletefilepath=dt.Rows[i]["At_Path"].ToString().Substring(13);
									if(File.Exists(server.S_Path.ToString()+dt.Rows[i]["At_Path"].ToString().Substring(13)))
									{
										File.Delete(server.S_Path.ToString()+dt.Rows[i]["At_Path"].ToString().Substring(13));
									}
								}
							}
							DRALEVIA.Business.Show suppiy=new DRALEVIA.Business.Show();
							itemnumber=suppiy.Delete((sd_id.ToString()));
							// Any non-negative return counts as success, including zero rows
							// deleted.
							if(itemnumber>=0)
							{
								pageinfo.PageError=1;
								pageinfo.MsgboxText="<a href=\"" +config.WebURL+"user/showlist."+config.Suffix+"\">删除成功，2秒钟自动跳转如果没有跳转请点此处！</a>";
								pageinfo.Meta=pageinfo.Meta+"<meta http-equiv=refresh content=\"2; url="+config.WebURL + "user/showlist."+config.Suffix+"\"> ";
								pageinfo.MsgboxURL=""+config.WebURL + "user/showlist."+config.Suffix+"";
							}
							else
							{
								pageinfo.PageError=1;
								pageinfo.MsgboxText="<a href=\"" +config.WebURL+"user/showlist."+config.Suffix+"\">删除失败，2秒钟自动跳转如果没有跳转请点此处！</a>";
								pageinfo.Meta=pageinfo.Meta+"<meta http-equiv=refresh content=\"2; url="+config.WebURL + "user/showlist."+config.Suffix+"\"> ";
								pageinfo.MsgboxURL=""+config.WebURL + "user/showlist."+config.Suffix+"";
							}
							usershowlist(System.Convert.ToInt64(loginuserid));
						}
					}
					else if(DRALEVIA.Core.XYRequest.GetFormString("show") == "启用")
					{
						// Enable and pause do not use OwnedShowIDs. Instead, each id is checked by
						// a query restricted to this member and to audited entries.
						string sd_id=DRALEVIA.Core.XYRequest.GetFormString("SD_ID");
						if(sd_id!="")
						{
							string[] ids=sd_id.ToString().Split(',');
							for(int i=0; i<ids.Length; i++){
								long showid=0;
								// An id that fails to parse stays 0 and is looked up as SHI_ID=0.
								long.TryParse(ids[i], out showid);
								DataTable dt=Function.GetDataTable(" where A_IsAudited=1 and SHI_ID="+showid+" and U_ID="+System.Convert.ToInt64(loginuserid)+"","","XYV_ShowInfo");
								if (dt.Rows.Count>0)
								{
									int itemnumber=0;
									// Enabling writes SHI_Pause=1; the pause branch below writes
									// SHI_Pause=0.
									itemnumber=Function.UpdateSD_Pause("i_ShowInfo"," where SHI_ID="+showid+""," SHI_Pause=1 ");
									if(itemnumber>=0)
									{
										pageinfo.PageError=1;
										pageinfo.MsgboxText="<a href=\"" + config.WebURL+"user/showlist."+config.Suffix+"\">您选择的信息已被启用！，2秒钟自动跳转如果没有跳转请点此处！</a>";
										pageinfo.Meta=pageinfo.Meta+"<meta http-equiv=refresh content=\"2; url="+ config.WebURL +"user/showlist."+config.Suffix+"\"> ";
										pageinfo.MsgboxURL=""+ config.WebURL +"user/showlist."+config.Suffix+"";
									}
									else
									{
										pageinfo.PageError=1;
										pageinfo.MsgboxText="<a href=\"" +config.WebURL+"user/showlist."+config.Suffix+"\">您选择的信息启用失败！，2秒钟自动跳转如果没有跳转请点此处！</a>";
										pageinfo.Meta=pageinfo.Meta+"<meta http-equiv=refresh content=\"2; url="+config.WebURL + "user/showlist."+config.Suffix+"\"> ";
										pageinfo.MsgboxURL=""+config.WebURL + "user/showlist."+config.Suffix+"";
									}
								}
								else
								{
									// The message is overwritten on each loop pass, so only the
									// last id's result is shown. For SD_ID "3,4" with only 3
									// audited, the user sees the not-audited text. No meta refresh
									// is added on this path.
									pageinfo.PageError=1;
									pageinfo.MsgboxText="<a href=\"" +config.WebURL+"user/showlist."+config.Suffix+"\">没有通过审核的是信息不能启用的！</a>";
								}
								usershowlist(System.Convert.ToInt64(loginuserid));
							}
						}
					}
					else
					{
						string sd_id=DRALEVIA.Core.XYRequest.GetFormString("SD_ID");
						if(sd_id!="")
						{
							string[] ids=sd_id.ToString().Split(',');
							for(int i=0; i<ids.Length; i++){
								long showid=0;
								long.TryParse(ids[i], out showid);
								DataTable dt=Function.GetDataTable(" where A_IsAudited=1 and SHI_ID="+showid+" and U_ID="+System.Convert.ToInt64(loginuserid)+"","","XYV_ShowInfo");
								if (dt.Rows.Count>0)
								{
									int itemnumber=0;
									itemnumber=Function.UpdateSD_Pause("i_ShowInfo"," where SHI_ID="+showid+""," SHI_Pause=0");
									if(itemnumber>=0)
									{
										pageinfo.PageError=1;
										pageinfo.MsgboxText="<a href=\"" + config.WebURL+"user/showlist."+config.Suffix+"\">您选择的信息已被暂停！，2秒钟自动跳转如果没有跳转请点此处！</a>";
										pageinfo.Meta=pageinfo.Meta+"<meta http-equiv=refresh content=\"2; url="+ config.WebURL +"user/showlist."+config.Suffix+"\"> ";
										pageinfo.MsgboxURL=""+ config.WebURL +"user/showlist."+config.Suffix+"";
									}
									else
									{
										pageinfo.PageError=1;
										pageinfo.MsgboxText="<a href=\"" +config.WebURL+"user/showlist."+config.Suffix+"\">您选择的信息暂停失败！，2秒钟自动跳转如果没有跳转请点此处！</a>";
										pageinfo.Meta=pageinfo.Meta+"<meta http-equiv=refresh content=\"2; url="+config.WebURL + "user/showlist."+config.Suffix+"\"> ";
										pageinfo.MsgboxURL=""+config.WebURL + "user/showlist."+config.Suffix+"";
									}
								}
								else
								{
									pageinfo.PageError=1;
									pageinfo.MsgboxText="<a href=\"" +config.WebURL+"user/showlist."+config.Suffix+"\">没有通过审核的信息是不能暂停的！</a>";
								}
								usershowlist(System.Convert.ToInt64(loginuserid));
							}
						}
					}
					//跳转到查询页面
					if (DRALEVIA.Core.XYRequest.GetFormString("submit_search") == "查询")
					{
						usershowlist(System.Convert.ToInt64(loginuserid));
					}
				}
			}
			else
			{
				// Without a valid login, the page shows a link and refreshes to the login page
				// after zero seconds.
				pageinfo.PageError=1;
				pageinfo.MsgboxText="<a href=\"" +config.WebURL+"login."+config.Suffix+"\">您还没有登录！！</a>";
				pageinfo.Meta=pageinfo.Meta+"<meta http-equiv=refresh content=\"0; url="+config.WebURL+"login."+config.Suffix+"\"> ";
			}
		}
		/// <summary>
		/// Returns, in input order, the comma-joined ids that parse after trimming and exist in
		/// XYV_ShowInfo for U_ID. For example, "12, x,7" with 12 and 7 owned gives "12,7". The
		/// result is "" when none qualify, so the caller skips deletion.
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
		/// <summary>
		/// All counters except the expired count consider only entries whose SHI_InfoEndTime is
		/// later than now. An entry ending exactly at the current time falls into neither the
		/// unexpired nor the expired counts.
		/// </summary>
		public void usershowlist(long U_ID)
		{
			//已审核数
			this.AuditedCount=DRALEVIA.Core.Function.GetRows(" XYV_ShowInfo ",
				"SHI_ID"," where  SHI_InfoEndTime>'"+System.DateTime.Now+"'  and  A_IsAudited=1 and U_ID="+U_ID.ToString()).ToString();
			//待审核数
			this.IsAuditedCount=DRALEVIA.Core.Function.GetRows(" XYV_ShowInfo ",
				"SHI_ID"," where SHI_InfoEndTime>'"+System.DateTime.Now+"'  and  A_IsAudited is null and U_ID="+U_ID.ToString()).ToString();
			//未通过审核数
			this.IsNotAuditedCount=DRALEVIA.Core.Function.GetRows(" XYV_ShowInfo ",
				"SHI_ID"," where SHI_InfoEndTime>'"+System.DateTime.Now+"' and  A_IsAudited=0 and U_ID="+U_ID.ToString()).ToString();
			// PageCount is filled with the row count matching the filter, and FPage receives that
			// count together with PageSize 20 to build the pager links.
			pageinfo.PageSize=20;
			//query
			string condition=" where SHI_InfoEndTime>'"+System.DateTime.Now+"' and  A_IsAudited=1 and U_ID="+U_ID.ToString()+"";
			// Single quotes in the search text are doubled before being embedded in the LIKE
			// pattern.
			if(""!=DRALEVIA.Core.XYRequest.GetFormString("productname"))
			{
				condition=condition+" and SHI_Title like '%"+DRALEVIA.Core.XYRequest.GetFormString("productname").Replace("'","''")+"%'";
			}
			pageinfo.PageCount=DRALEVIA.Core.Function.GetRows(" XYV_ShowInfo ",
				"SHI_ID",condition);
			// Defaults to page 1 when PageIndex is absent from the request.
			pageinfo.PageIndex=DRALEVIA.Core.XYRequest.GetInt("PageIndex",1);
			this.FPage(pageinfo.PageIndex,""+config.WebURL+"user/showlist."+config.Suffix+"",pageinfo.PageCount,pageinfo.PageSize);
			// Fetches one page of all columns, newest SHI_AddTime first, keyed on SHI_ID, using
			// the same condition as the count above.
			DT=DRALEVIA.Core.Function.GetPages(pageinfo.PageSize,pageinfo.PageIndex,condition," order by SHI_AddTime desc "," XYV_ShowInfo ","*"," SHI_ID ");
			//过期展会数量
			this.showlistdatedcount=DRALEVIA.Core.Function.GetRows("XYV_ShowInfo",
				"SHI_ID"," where SHI_InfoEndTime<'"+System.DateTime.Now+"' and U_ID="+U_ID.ToString());
		}
	}
}
