/*
 * Lists the resumes sent to one job posting and deletes selected ones. A GET runs GetList for the
 * ei_id in the query string. A POST runs DelData, which deletes the posted ids and then calls
 * GetList again to rebuild infolist. Each method fills the shared pageinfo message box and
 * rethrows on an exception, so OnLoad's handler fills the box a second time before the exception
 * leaves the page.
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
public class resumelist: UserBasePage 
{
		public DataTable infolist;
		public int count;
		public static long EID = Convert.ToInt64(XYRequest.GetQueryString("ei_id").ToString());
		public string el_name = "";
		protected override void OnLoad(EventArgs e)
		{

				
		base.OnLoad(e);		
		pageinfo.PageTitle = "简历列表";
		pageinfo.OnLoadEvents = " inviteinfo();";
		try
		{
			if (!pageinfo.IsPost)
			{
				GetList();
			}
			else
			{
               DelData();
			}
			
		}
		catch (Exception err)
		{
			pageinfo.PageError =1;;
			pageinfo.MsgboxText =err.Message.Replace("\n","<br/>");	  
			pageinfo.MsgboxURL="user.aspx";
			throw err;
		}
	
	}
	public void GetList()
	{
		try
		{
			// Proceeds only when ei_id is present and OwnIds returns a non-empty string for it
			// against i_Engageinfo and EI_ID. Otherwise a "no record selected" box is shown and
			// infolist stays null.
			if(XYRequest.GetQueryString("ei_id").ToString()!="" && OwnIds(XYRequest.GetQueryString("ei_id"), "i_Engageinfo", "EI_ID")!="")
			{

                DRALEVIA.Business.Engageinfo op1 = new DRALEVIA.Business.Engageinfo();      //招聘信息描述
                DRALEVIA.Model.Engageinfo info1 = new DRALEVIA.Model.Engageinfo();
				long ei_id = System.Convert.ToInt64(XYRequest.GetQueryString("ei_id").ToString());
				info1 = op1.GetItem(ei_id, "XYV_Engageinfo");
				// ei_id has been parsed to a long, so the where clause holds only a number; a
				// non-numeric ei_id throws in Convert.ToInt64 and reaches the catch.
				string strWhere = "  where EI_ID=" + ei_id.ToString() + "";

              DRALEVIA.Business.Resume op = new DRALEVIA.Business.Resume();
 				count = Function.GetRows(" XYV_JobResume ", " ER_ID ", strWhere);
				el_name = info1.P_Name;
				// Eight resumes per page, newest ER_ID first; the count and page index feed
				// SetPagination before the page query runs.
				pageinfo.PageSize=8;
				pageinfo.TotalRecord=count;
				pageinfo.PageIndex=XYRequest.GetInt("PageIndex",1);	
			    
			    this.SetPagination(pageinfo.PageIndex,""+config.WebURL+"user/resumelist."+config.Suffix+"",pageinfo.TotalRecord,pageinfo.PageSize);

				infolist = op.GetDataTable(pageinfo.PageSize, pageinfo.PageIndex, strWhere, " order by ER_ID desc ", " XYV_JobResume ", " * ", " ER_ID ");
               
			}
			else
			{
				pageinfo.PageError=1;
				pageinfo.MsgboxText="没有选择记录，无法进行操作。";
			}
		}
		catch(Exception err)
		{
			pageinfo.PageError =1;;
			pageinfo.MsgboxText =err.Message.Replace("\n","<br/>");	  
			pageinfo.MsgboxURL="user."+config.Suffix+"";
			throw err;
		}
          
    }

		/// <summary>
		/// Turns a comma list of ids into canonical longs, e.g. " 3, 07" becomes "3,7". A single
		/// unparsable part, or an empty input (which splits into one empty part), makes the whole
		/// result empty, so DelData then deletes nothing.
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

		public void DelData()
		{
			try
			{
				// The normalized ids go through OwnIds with XYV_JobResume, ER_ID and CompanyID.
				// Only a non-empty result is deleted; an empty one leaves the page without any
				// message.
				string iD=OwnIds(ToIdList(XYRequest.GetFormString("SD_ID")), "XYV_JobResume", "ER_ID", "CompanyID");//招聘信息描述编号
					
				if( iD !="")
				{
                    DRALEVIA.Business.Resume op = new DRALEVIA.Business.Resume();
					    int iReturn=0;
                        iReturn = op.Deletes(iD);
					// Only a positive count from Deletes counts as success; the list is then
					// rebuilt so the page shows the remaining resumes.
					if( iReturn >0)
					{
						
						pageinfo.PageError = 1;;
						pageinfo.MsgboxText = "<a href=\""+config.WebURL+"user/resumelist."+config.Suffix+"?ei_id="+EID +"\">删除成功，2秒钟自动跳转如果没有跳转请点此处！</a>";
				    	pageinfo.Meta=pageinfo.Meta+"<meta http-equiv=refresh content=\"2; url="+config.WebURL+"user/engagelist."+config.Suffix+"\"> ";
						pageinfo.MsgboxURL=""+config.WebURL+"user/resumelist."+config.Suffix+"?ei_id="+EID.ToString()+"";
						GetList();
					}
					else
					{
						pageinfo.PageError = 1;;
						pageinfo.MsgboxText = "<a href=\""+config.WebURL+"user/resumelist."+config.Suffix+"?ei_id="+EID.ToString()+"\">删除失败，2秒钟自动跳转如果没有跳转请点此处！</a>";
						pageinfo.Meta=pageinfo.Meta+"<meta http-equiv=refresh content=\"2; url="+config.WebURL+"user/engagelist."+config.Suffix+"\"> ";
						pageinfo.MsgboxURL=""+config.WebURL+"user/resumelist."+config.Suffix+"?ei_id="+EID.ToString()+"";
					}
				
				}
			}
			catch (Exception err)
			{
                pageinfo.PageError = 1;
				pageinfo.MsgboxText =err.Message.Replace("\n","<br/>");	  
				pageinfo.MsgboxURL="user."+config.Suffix+"";
				throw err;
			}
}

}
}
