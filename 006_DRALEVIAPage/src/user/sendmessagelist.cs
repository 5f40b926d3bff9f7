/*
 * Pages through the messages the logged-in user has sent and deletes selected ones. A GET, or any
 * POST whose message button is not 删除, just calls sendmessagelsit. A delete POST normalizes the
 * posted ids, deletes them only when every id is one of the user's sent messages, then refreshes
 * the list.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using DRALEVIA.Base;
using DRALEVIA.Core;
using DRALEVIA.Business ;
using DRALEVIA.Configuration ;
using DRALEVIA.Template;
using DRALEVIA.Model;
using DRALEVIA.Common;
using DRALEVIA.Enums;
namespace DRALEVIA.Page.user
{
public class sendmessagelist: UserBasePage 
{
		public DataTable infolist;
		protected override void OnLoad(EventArgs e)
		{

				
		base.OnLoad(e);		
		pageinfo.OnLoadEvents = " messageinfo();";
		if(!XYRequest.IsPost())
		{
			pageinfo.PageTitle = "管理您发出的留言";
			
			sendmessagelsit(userinfo.userid);
		}
		else
		{
			
			if(XYRequest.GetFormString("message")=="删除")
			{
				string M_ID=ToIdList(XYRequest.GetFormString("sd_id"));
				// The row count for this user and these ids must equal the number of ids, e.g.
				// "5,9" needs both rows. A repeated id such as "5,5" counts one row against two
				// ids and is refused.
				if(M_ID.ToString()!="" && Function.GetRows(" XYV_SendMessage ", "M_ID", " where U_ID="+userinfo.userid.ToString()+" and M_ID in ("+M_ID+")")==M_ID.Split(',').Length)
			{
				DRALEVIA.Business.Message op=new DRALEVIA.Business.Message();
				int iReturn=0;
				iReturn=op.Deletes(M_ID);
				// Any non-negative result from Deletes is treated as success.
				if( iReturn >= 0)
				{
					
				
					pageinfo.PageError = 1;;
					pageinfo.MsgboxText = "删除成功！\n 系统会在5秒后自动跳转到指定页面！";
					pageinfo.Meta=pageinfo.Meta+"<meta http-equiv=refresh content=\"2; url="+config.WebURL+"user/sendmessageList."+config.Suffix+"\"> ";
                    pageinfo.MsgboxURL=""+config.WebURL+"user/sendmessageList."+config.Suffix+"";
                sendmessagelsit(userinfo.userid);;
				}
				else
				{
					pageinfo.MsgboxText = "删除失败！";
					pageinfo.MsgboxURL=""+config.WebURL+"user/sendmessageList."+config.Suffix+"";
				}
							
			}	
			}
			else
			{
            sendmessagelsit(userinfo.userid);
			}
		}


	
	}

		/// <summary>
		/// " 3, 07" becomes "3,7"; any non-numeric or empty part makes the result empty, so the
		/// delete check fails and nothing is deleted.
		/// </summary>
		private static string ToIdList(string ids)
		{
			string[] parts = ids.Split(',');
			for (int i = 0; i < parts.Length; i++)
			{
				long id;
				if (!long.TryParse(parts[i].Trim(), out id)) return "";
				parts[i] = id.ToString();
			}
			return string.Join(",", parts);
		}

		/// <summary>
		/// 显示咨询列表
		/// </summary>
        public void sendmessagelsit(long U_ID)
        {
			if(XYRequest.GetQueryString("PageIndex")!="")
			{
				pageinfo.PageIndex=Convert.ToInt32( XYRequest.GetQueryString("PageIndex"));
			}
			else
			{
				pageinfo.PageIndex=1; 
			}
			// Ten messages per page, newest M_AddTime first. Both the count and the page query
			// filter on userinfo.userid, not on the U_ID argument.
			pageinfo.PageSize = 10;
			pageinfo.TotalRecord = Function.GetRows(" XYV_SendMessage ", "M_ID", " where U_ID="+userinfo.userid.ToString());
            // Replaces the index set above with the PageIndex query integer, defaulting to 1.
            pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
			this.SetPagination(pageinfo.PageIndex, ""+config.WebURL+"user/sendmessageList."+config.Suffix+"", pageinfo.TotalRecord, pageinfo.PageSize);
            infolist=Function.GetPages(pageinfo.PageSize,pageinfo.PageIndex ," where U_ID="+userinfo.userid.ToString(), " order by M_AddTime desc  "," XYV_SendMessage ","M_ID,M_Content,M_AddTime ,type,UI_LinkMan,UI_Name,M_HasReply,M_Title,U_ID,M_Restore"," M_ID ");
			
        }
    }
}
