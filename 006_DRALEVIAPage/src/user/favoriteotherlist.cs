/*
 * Shows the signed-in user's other favorites ten per page, newest published first, and deletes
 * selected ones on a post. OnLoad sends both kinds of request through GetList. On a post, the
 * submitted IDs must first pass IsOwnIDs, which confirms that every ID belongs to the user, before
 * Favorite.Delete runs.
 */
namespace DRALEVIA.Page.user
{
	using System;
	using System.Data;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using System.Text.RegularExpressions;
	using DRALEVIA.Business;
	using DRALEVIA.Core;

	public class favoriteotherlist : UserBasePage
	{
		/// <summary>
		/// Rows of the current page, filled by GetList; empty until it runs.
		/// </summary>
		public DataTable infolist = new DataTable();
		
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			
			this.pageinfo.PageTitle="收藏所以其它信息列表";
			this.pageinfo.OnLoadEvents=" messageinfo();";
			if(!pageinfo.IsPost)
			{				
				GetList();			
			}
			else
			{
				string strIDs=XYRequest.GetFormString("sd_id");
				int nRet=0;
				// Deletion needs a non-empty ID list, the delete button's value in the buy field,
				// and proof that every ID is the user's; otherwise the post only redisplays the
				// list.
				if(strIDs.Length>0  && XYRequest.GetFormString("buy")=="删除" && IsOwnIDs(strIDs))
				{
					DRALEVIA.Business.Favorite	obj=new DRALEVIA.Business.Favorite();
					nRet=obj.Delete(strIDs);
					// Any non-negative result counts as success: a message box links to the user
					// index, and a meta refresh sends the browser there after two seconds.
					if(nRet>=0)
					{
						this.pageinfo.PageError=1;
						this.pageinfo.MsgboxText="<a href=\"" + this.config.WebURL + "user/index." + this.config.Suffix + "\">删除成功，2秒钟自动跳转如果没有跳转请点此处！</a>";
						this.pageinfo.Meta=this.pageinfo.Meta+"<meta http-equiv=refresh content=\"2; url=" + this.config.WebURL + "user/index." + this.config.Suffix + "\"> ";
						this.pageinfo.MsgboxURL=this.config.WebURL + "user/index." + this.config.Suffix;
					}
				}
				// Runs after any deletion, so the rows and counts shown reflect it.
				this.GetList();
			}
		}
		
		private bool IsOwnIDs(string strIDs)
		{
			// Accepts only comma-separated integers with optional spaces, such as "3, 7", and
			// refuses anything else before it reaches the where clause.
			if(!Regex.IsMatch(strIDs,@"^\s*\d+\s*(,\s*\d+\s*)*$"))
			{
				return false;
			}
			// For "3, 7" this gives 2, and the check passes only if both IDs match rows owned by
			// the user.
			int nCount=strIDs.Split(',').Length;
			string where=" where  U_ID="+this.userinfo.userid.ToString()+" and Fa_ID in ("+strIDs+")";
			return Function.GetRows(" XYV_FavoriteOtherList ","Fa_ID",where)==nCount;
		}

		private void GetList()
		{		
			string where=" where  U_ID="+this.userinfo.userid.ToString() ;
			string columns="*";
			string strTable = " XYV_FavoriteOtherList ";
			string orderby=" order by At_PulishDate DESC ";
		
			// A missing PageIndex means page 1; a non-numeric one makes Convert.ToInt32 throw.
			if(XYRequest.GetQueryString("PageIndex").ToString()!="")
			{
				pageinfo.PageIndex =	System.Convert.ToInt32(XYRequest.GetQueryString("PageIndex"));
			}
			else
			{
				pageinfo.PageIndex=1;
			}		
			// The count uses the same where clause as the page query, so the pager and the rows
			// agree.
			pageinfo.TotalRecord= Function.GetRows(strTable,"Fa_ID",where);
		
			pageinfo.PageSize=10;
			SetPagination(pageinfo.PageIndex,config.WebURL + "user/favoriteotherlist." + config.Suffix,pageinfo.TotalRecord,pageinfo.PageSize);			
			infolist=Function.GetPages(pageinfo.PageSize,pageinfo.PageIndex,where,orderby,strTable,columns,"Fa_ID");	
		}
	}
}
