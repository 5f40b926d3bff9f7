/*
 * Handles a logged-in user's remittance confirmation form. On a first load it prefills the contact
 * fields from the current user. On a postback it checks the amount, fills a UserRemitInfo from the
 * form and saves it through UserRemit. It then sets a message and a redirect back to the user
 * index page.
 */
using System;
using DRALEVIA.Core;
using DRALEVIA.Model;
using DRALEVIA.Business;
namespace DRALEVIA.Page.user
{
	public class remit : UserBasePage
	{
		/// <summary>
		/// Read by the page markup; these stay empty on a postback.
		/// </summary>
		public string mail="";
		public string linkman="";
		public string LinkCard="";
		////////////////////////////////
		///运行函数
		////////////////////////////////
		protected override void OnLoad(EventArgs e)
		{
		 
			base.OnLoad(e);
			//页面变量==================================
			this.pageinfo.PageTitle="汇款确认信息";
			this.pageinfo.OnLoadEvents="financeinfo();";
			
			if (! XYRequest.IsPost()){
				
				this.mail	=this.userinfo.email;
				this.linkman	=this.userinfo.linkman;
				this.LinkCard	=this.userinfo.telephone;
			}else{
			// On a bad amount the method returns with only the error message set, so nothing is
			// saved.
			if (!Utils.IsFloat(XYRequest.GetFormString("R_Money"))){
				this.pageinfo.PageError=1;
				this.pageinfo.MsgboxText="金额格式填写错误！";
			 
				return;
			}
			 
			///如果提交，保存信息
			UserRemitInfo  info=new UserRemitInfo();
			UserRemit fi=new UserRemit();
			 
			info.R_Name=XYRequest.GetFormString("R_Name");
			info.R_Tephone=XYRequest.GetFormString("haoma");
			info.R_Email=XYRequest.GetFormString("R_Email");
			// An empty or unparsable date falls back to the server's current time instead of
			// failing the save.
			try{
			info.R_Time=Convert.ToDateTime(XYRequest.GetFormString("R_Time"));
			}catch{
				info.R_Time=DateTime.Now;
			}
			info.R_RName=XYRequest.GetFormString("R_CName");
			info.R_Money=Convert.ToDecimal(XYRequest.GetFormString("R_Money"));
			info.R_Account=XYRequest.GetFormString("R_Account");
			info.R_CAccount=XYRequest.GetFormString("R_CAccount");
			info.R_Bank=XYRequest.GetFormString("R_Bank");
			info.U_ID=this.userinfo.userid;
			int intID=0;
			intID=fi.Insert(info);
			// Any insert result of zero or more counts as success.
			if (intID>=0){
				
				
				this.pageinfo.PageError=1;
				this.pageinfo.MsgboxText="汇款确认信息发送成功！"+ "\n 系统会在5秒后自动跳转到指定页面！";
				// Redirects after 2 seconds to WebURL plus "user/index." plus the suffix, so
				// suffix "aspx" gives .../user/index.aspx.
				this.pageinfo.Meta+="<meta http-equiv=refresh content=\"2; url="+ this.config.WebURL + "user/"+"index."+"" + config.Suffix + "\"> ";
				this.pageinfo.MsgboxURL=""+ this.config.WebURL + "user/"+"index."+""+ config.Suffix + "";
 
			}else{
				this.pageinfo.PageError=1;
				this.pageinfo.MsgboxText="填写汇款确认信息失败！"+ "\n 系统会在5秒后自动跳转到指定页面！";
				this.pageinfo.Meta+="<meta http-equiv=refresh content=\"2; url="+  this.config.WebURL +  "user/"+"index."+"" + config.Suffix + "\"> ";
				this.pageinfo.MsgboxURL=""+ this.config.WebURL +  "user/"+"index."+""+ config.Suffix + "";
 
			}
			
			}
		}
	}
}
