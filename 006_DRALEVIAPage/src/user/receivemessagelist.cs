/*
 * Lists messages the logged-in user received, from XYV_RecverManage, ten per page, with optional
 * filters, and deletes selected messages. A GET, a "查询" POST and any other POST all call
 * messagelsit. A POST with the "删除" value passes the submitted ids through GetOwnedMessageIds,
 * which keeps those whose UR_ID is the current user, calls Message.Deletes on them and sets a
 * success or failure message box; that path does not rebuild the list. messagelsit adds each
 * filter from the form or query string to both the SQL where clause and the pager URL, so later
 * pages keep the same filter.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using DRALEVIA.Configuration;
using DRALEVIA.Template;
using DRALEVIA.Cache;
using DRALEVIA.Core;
using DRALEVIA.Model;
using DRALEVIA.Business;
using DRALEVIA.Plugin.DZ;
using DRALEVIA.Plugin.Payment;

namespace DRALEVIA.Page.user
{
	/// <summary>
	/// 我的留言列表
	/// </summary>
	public class receivemessagelist : UserBasePage
	{
		/// <summary>
		/// Stays null on the delete path, because messagelsit is not called there.
		/// </summary>
		public DataTable infolist;
		/// <summary>
		/// 页面装载时触发
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			pageinfo.OnLoadEvents = " messageinfo();";
			if (! XYRequest.IsPost())
			{
				pageinfo.PageTitle = "我收到的留言信息";
                messagelsit();
			}
			else
			{
                if (XYRequest.GetFormString("msg") == "查询")
				{
					messagelsit();
				}
				else if (XYRequest.GetFormString("message") == "删除")
				{
					string id="";
                    id = XYRequest.GetFormString("sd_id");
					if (id.ToString() != "")
					{
						int result=0;
						DRALEVIA.Business.Message messinfo=new DRALEVIA.Business.Message();
						string ownedid = GetOwnedMessageIds(id);
						// When no submitted id is owned by the user, result is -1, which leads to
						// the failure branch.
						result = ownedid.Length > 0 ? messinfo.Deletes(ownedid) : -1;
						if (result>=0)
						{
							// Only the success branch sets PageError; the failure branch sets just
							// the text and the URL.
							pageinfo.PageError=1;
							pageinfo.MsgboxText="删除成功！\n 系统会在5秒后自动跳转到指定页面！";
							pageinfo.Meta+="<meta http-equiv=refresh content=\"2; url="+config.WebURL+"user/receivemessageList."+config.Suffix+"\"> ";
							pageinfo.MsgboxURL="" + config.WebURL+"user/receivemessageList."+config.Suffix+"";
						}
						else
						{
							pageinfo.MsgboxText="删除失败！";
							pageinfo.MsgboxURL="" + config.WebURL+"user/receivemessageList."+config.Suffix+"";
						}
					}
				}
				else
				{
					messagelsit();
				}
			}
		}
		/// <summary>
		/// Returns the comma-joined ids of the submitted messages that belong to the user. Example:
		/// for "3,0,8", the 0 is dropped, and 3 and 8 are kept only if a row with that M_ID and the
		/// current user's UR_ID exists.
		/// </summary>
		private string GetOwnedMessageIds(string ids)
		{
			string owned = "";
			foreach (string part in ids.Split(','))
			{
				long mid = MyConvert.GetInt64(part.Trim());
				if (mid > 0 && Function.GetRows(" XYV_RecverManage ", "M_ID", " where UR_ID=" + CheckUser.UserInfo.userid.ToString() + " and M_ID=" + mid) > 0)
				{
					owned += (owned.Length > 0 ? "," : "") + mid;
				}
			}
			return owned;
		}
		/// <summary>
		/// Builds the where clause and the pager URL together from the filters, then counts,
		/// paginates and fetches the rows.
		/// </summary>
		public void messagelsit()
		{
			string  tubpageurl = config.WebURL + "user/receivemessagelist." + config.Suffix;
            if (XYRequest.GetQueryString("PageIndex") != "")
            {
                pageinfo.PageIndex = Convert.ToInt32(XYRequest.GetQueryString("pageindex"));
            }
            else {
                pageinfo.PageIndex = 1;
            }
			string strWhere    = " where  UR_ID=" + CheckUser.UserInfo.userid.ToString();
			// The form filter "nokan" restricts M_HasReply and is carried into the pager URL as
			// the query value "nosee", which the nosee block below reads on later pages.
			if (XYRequest.GetFormString("nokan")!="") 
			{
                strWhere    = strWhere+" and M_HasReply="+MyConvert.GetInt64(XYRequest.GetFormString("nokan"));
				// Each filter checks for '?' to choose the separator, so the first filter starts
				// the query string and later ones append; for example, nokan=0 then type=2 gives
				// "...?nosee=0&type=2".
				if (tubpageurl.IndexOf('?')==(-1)) 
				{
                    tubpageurl = tubpageurl+ "?nosee="+XYRequest.GetFormString("nokan");
				}
				else
				{
                    tubpageurl = tubpageurl + "&nosee="+XYRequest.GetFormString("nokan");
				}				 
			}
            if (XYRequest.GetFormString("datemes") != "")
            {
                // datemes is a number of months back; for example, 3 keeps messages whose
                // M_AddTime falls between three months ago and now.
                strWhere = strWhere + " and M_AddTime  between  '" + DateTime.Now.AddMonths(-Convert.ToInt32(XYRequest.GetFormString("datemes"))) + "' and  '" + DateTime.Now + "'";
                if (tubpageurl.IndexOf('?') == (-1))
                {
                    tubpageurl = tubpageurl + "?datemes=" + XYRequest.GetFormString("datemes");
                }
                else
                {
                    tubpageurl = tubpageurl + "&datemes=" + XYRequest.GetFormString("datemes");
                }
			}
            // This is the query-string form of the same month filter, which is how the filter
            // reaches later pages through the pager URL.
            if (XYRequest.GetQueryString("datemes") != "")
            {
                strWhere = strWhere + " and M_AddTime  between  '" + DateTime.Now.AddMonths(-Convert.ToInt32(XYRequest.GetQueryString("datemes"))) + "' and  '" + DateTime.Now + "'";
                if (tubpageurl.IndexOf('?') == (-1))
                {
                    tubpageurl = tubpageurl + "?datemes=" + XYRequest.GetQueryString("datemes");
                }
                else
                {
                    tubpageurl = tubpageurl + "&datemes=" + XYRequest.GetQueryString("datemes");
                }
            }
			// The remaining query filters narrow the list by sender type, by related info id and
			// by reply state, and each one is copied into the pager URL in the same way.
			if (XYRequest.GetQueryString("type")!="") 
			{
                strWhere    = strWhere +" and M_SenderType="+MyConvert.GetInt64(XYRequest.GetQueryString("type"));
				if (tubpageurl.IndexOf('?')==(-1)) 
				{
					tubpageurl = tubpageurl+ "?type="+XYRequest.GetQueryString("type");
				}
				else
				{
					tubpageurl = tubpageurl + "&type="+XYRequest.GetQueryString("type");
				}				 
			}
			if (XYRequest.GetQueryString("infoid")!="") 
			{
				strWhere    = strWhere +" and InfoID="+MyConvert.GetInt64(XYRequest.GetQueryString("infoid"));
				if (tubpageurl.IndexOf('?')==(-1)) 
				{
					tubpageurl = tubpageurl+ "?infoid="+XYRequest.GetQueryString("infoid");
				}
				else
				{
					tubpageurl = tubpageurl + "&infoid="+XYRequest.GetQueryString("infoid");
				}				 
			}
			if (XYRequest.GetQueryString("nosee")!="") 
			{
				strWhere    = strWhere +" and M_HasReply="+MyConvert.GetInt64(XYRequest.GetQueryString("nosee"));
				if (tubpageurl.IndexOf('?')==(-1)) 
				{
					tubpageurl = tubpageurl+ "?nosee="+XYRequest.GetQueryString("nosee");
				}
				else
				{
					tubpageurl = tubpageurl + "&nosee="+XYRequest.GetQueryString("nosee");
				}				 
			}
			pageinfo.PageSize=10;
            // The total is counted with the fully built where clause, so the pager reflects all
            // active filters.
            pageinfo.TotalRecord = Function.GetRows(" XYV_RecverManage ", "M_ID", strWhere);
            // This replaces the PageIndex read above; paging uses this value, which defaults to 1.
            pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
            SetPagination(pageinfo.PageIndex, tubpageurl, pageinfo.TotalRecord, pageinfo.PageSize);
            // Fetches only the listed columns, newest M_AddTime first, using M_ID as the key
            // column.
            infolist = Function.GetPages(pageinfo.PageSize, pageinfo.PageIndex, strWhere, " order by M_AddTime  desc ", " XYV_RecverManage ", "M_ID, Title,M_AddTime,M_HasReply,type,UR_ID,M_Title,U_ID,M_UserName,M_CompanyName,type", " M_ID ");
		}
	}
}
