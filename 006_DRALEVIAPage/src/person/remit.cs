/*
 * Handles the remittance-confirmation form for a logged-in person. A GET pre-fills mail, linkman
 * and Telephone from the user's profile for the template. A postback reads the posted fields into
 * a UserRemitInfo tied to the current user id and inserts it through UserRemit. It then shows a
 * message box whose meta refresh returns to person/index after two seconds.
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
namespace DRALEVIA.Page.person
{
public class remit: PersonBasePage 
{
     protected DRALEVIA.Business.UserInfo ui = new DRALEVIA.Business.UserInfo() ;
     protected DRALEVIA.Model.UserInfo eu = new DRALEVIA.Model.UserInfo() ;
     public string mail = "";
     public string linkman = "";
     public string Telephone = "";
		public string ui_name = "";
		public DataTable infolist;
		protected override void OnLoad(EventArgs e)
		{

				
		base.OnLoad(e);		
		pageinfo.PageTitle = "汇款确认信息";
		pageinfo.OnLoadEvents = "";
		if (!XYRequest.IsPost())
		{
			mail = userinfo.email;
			linkman = userinfo.realname;
			Telephone = userinfo.telephone;
		}
		else
		{
			DRALEVIA.Model.UserRemitInfo info=new DRALEVIA.Model.UserRemitInfo();
			DRALEVIA.Business.UserRemit op=new DRALEVIA.Business.UserRemit ();

			info.R_Name = XYRequest.GetFormString("R_Name");
			info.R_Tephone=XYRequest.GetFormString("guohao");
			info.R_Email = XYRequest.GetFormString("R_Email");
			// An unparsable remittance date falls back to the current time. R_Money below is
			// converted outside any catch, so a non-numeric amount throws out of OnLoad.
			try
			{
				info.R_Time = Convert.ToDateTime(XYRequest.GetFormString("R_Time"));
			}
			catch
			{
				info.R_Time = DateTime.Now;
			}
			info.R_RName = XYRequest.GetFormString("R_CName");
			info.R_Money =Convert.ToDecimal( XYRequest.GetFormString("R_Money"));
			info.R_Account = XYRequest.GetFormString("R_Account");
			info.R_CAccount = XYRequest.GetFormString("R_CAccount");
			info.R_Bank = XYRequest.GetFormString("R_Bank");
			info.U_ID=userinfo.userid;
			int iReturn=0;
			iReturn = op.Insert(info);
			// Zero or more from Insert is treated as success. Both branches set PageError to 1 so
			// the box appears, and both refresh to person/index.
			if (iReturn >=0)
			{
				pageinfo.PageError = 1;;
				pageinfo.MsgboxText = "汇款确认信息发送成功！\n 系统会在5秒后自动跳转到指定页面！";;
				pageinfo.Meta=pageinfo.Meta+"<meta http-equiv=refresh content=\"2; url="+config.WebURL+"person/index."+config.Suffix+"\"> ";
                pageinfo.MsgboxURL="person/index."+config.Suffix+"";;
			}
			else
			{
				pageinfo.PageError =1;;
				pageinfo.MsgboxText = "填写汇款确认信息失败！\n 系统会在5秒后自动跳转到指定页面！";
				pageinfo.Meta=pageinfo.Meta+"<meta http-equiv=refresh content=\"2; url="+config.WebURL+"person/index."+config.Suffix+"\"> ";
				pageinfo.MsgboxURL=""+config.WebURL+"person/index."+config.Suffix+"";
			}
		}
		}
}
}
