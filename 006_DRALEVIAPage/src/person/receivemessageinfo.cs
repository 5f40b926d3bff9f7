/*
 * Shows one message received by the logged-in user and handles the reply to it. A GET reads M_ID
 * from the query string and returns early when the message has another recipient. Otherwise it
 * flags sender ids of -1 and 0, passes the id to Message.Update, then calls messageinfor to copy
 * the message into the public string fields. A POST reads the same M_ID and builds a new message
 * to the original sender from the user's profile and the posted form. It then inserts that message
 * and sets a message box that leads back to the received-message list.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using DRALEVIA.Core;
using DRALEVIA.Business ;
using DRALEVIA.Configuration ;
using DRALEVIA.Template;
using DRALEVIA.Model;
namespace DRALEVIA.Page.person
{
public class receivemessageinfo :PersonBasePage
{
	public string content  = "";
	public string messagetime = "";
	public string ui_name    = "";
	public string ismessage   ="";
	/// <summary>
	/// Set to 1 only when the sender id is -1; it stays 0 for any other sender.
	/// </summary>
	public int systemmess   = 0;
	public string linman      = "";
	public string linkphone  = "";
	public string linkfax   = "";
	public string moblie    = "";
	public string address       = "";
	public string companyname   = "";
	public string sex    = "";
	public string title     = "";
	public string rtitle    = "";
	public string mesinfo   = "";
	/// <summary>
	/// Holds "nosend" when the sender id is -1 or 0, and stays empty for a message from an ordinary
	/// user.
	/// </summary>
	public string nousermessinfo = "";
	protected override void OnLoad(EventArgs e)
	{

				
		base.OnLoad(e);		
		pageinfo.PageTitle = "我收到留言详细信息";
		pageinfo.OnLoadEvents = " usermessageinfo();";
		if(!XYRequest.IsPost())
		{
			
			MessageInfo mi=new MessageInfo();			
			mi=new DRALEVIA.Business.Message().GetItem(Convert.ToInt64(XYRequest.GetQueryString("M_ID")));
			// When the message exists but its recipient UR_ID is not the current user, the method
			// returns before Update and messageinfor run, so every display field keeps its empty
			// default. A missing message skips this check and falls through.
			if(null!=mi && mi.UR_ID!=userinfo.userid)
			{
				return;
			}
			if(null!=mi)
			{
				if(mi.U_ID==-1)
				{
					systemmess=1;
				    nousermessinfo="nosend";

				}
				if(mi.U_ID==0)
				{
				 nousermessinfo="nosend";
				
				}

			}
			// This runs even when GetItem returned null; messageinfor then fetches again and
			// leaves the fields empty.
			DRALEVIA.Business.Message op=new DRALEVIA.Business.Message();
			   op.Update(Convert.ToInt64(XYRequest.GetQueryString("M_ID").ToString()));
				messageinfor();
		}
		else
		{
			DRALEVIA.Model.MessageInfo e2; 
				DRALEVIA.Model.MessageInfo info=new DRALEVIA.Model.MessageInfo();
			e2=new DRALEVIA.Business.Message().GetItem(Convert.ToInt64(XYRequest.GetQueryString("M_ID")));
			info.M_UserName = userinfo.realname;

			info.M_FHM = "";
			info.M_PHMa = userinfo.telephone;
            info.M_Moblie =userinfo.mobile;
			info.M_Adress =userinfo.address;
			info.M_Email = "";
			info.M_HasReply = false;
			info.U_ID=userinfo.userid;
			info.M_Content = XYRequest.GetFormString("rcontent");
			info.M_Title = XYRequest.GetFormString("messageinfotitle");
			info.M_UserType = false;
			info.M_CompanyName = "";
			info.M_RecverType = "user";
			info.M_Restore=true;
			info.M_SenderType = "user";
			// The reply goes back to whoever sent the original message, because the original's
			// U_ID becomes the new recipient.
			info.UR_ID=e2.U_ID;
			info.Area_ID=userinfo.areaid;
			info.M_Sex=userinfo.sexbool;
			
			info.M_RContent = "";
			info.U_ID=userinfo.userid;
			int iReturn = 0;
			DRALEVIA.Business.Message op=new DRALEVIA.Business.Message();
			iReturn = op.Insert(info);
			// Any non-negative result from Insert counts as success; both outcomes show a link and
			// a meta refresh that return to receivemessagelist after 2 seconds.
			if (iReturn >=0)
			{
				pageinfo.PageError = 1;;
				pageinfo.MsgboxText = "<a href=\""+config.WebURL+"person/receivemessagelist."+config.Suffix+"\">回复成功，2秒钟自动跳转如果没有跳转请点此处！</a>";
				pageinfo.Meta=pageinfo.Meta+"<meta http-equiv=refresh content=\"2; url="+config.WebURL+"person/receivemessagelist."+config.Suffix+"\"> ";
                pageinfo.MsgboxURL=""+config.WebURL+"person/receivemessagelist."+config.Suffix+"";;
			}
			else
			{
				pageinfo.PageError =1;;
				pageinfo.MsgboxText = "<a href=\""+config.WebURL+"person/receivemessagelist."+config.Suffix+"\">回复失败，2秒钟自动跳转如果没有跳转请点此处！</a>";
				pageinfo.Meta=pageinfo.Meta+"<meta http-equiv=refresh content=\"2; url="+config.WebURL+"person/receivemessagelist."+config.Suffix+"\"> ";
				pageinfo.MsgboxURL=""+config.WebURL+"person/receivemessagelist."+config.Suffix+"";
			}
		}

	
	}
	/// <summary>
	/// 显示信息内容
	/// </summary>
    private void messageinfor()
    {
        if (XYRequest.GetQueryString("M_ID").ToString() != "")
        {
            DRALEVIA.Model.MessageInfo info = new DRALEVIA.Model.MessageInfo();
            DRALEVIA.Business.Message op = new DRALEVIA.Business.Message();
            info =op. GetItem(Convert.ToInt64(XYRequest.GetQueryString("M_ID").ToString()));
            if (null!=info)
            {
            content = info.M_Content.ToString();
            title = info.M_Title.ToString();
            // rtitle and mesinfo carry the same reply prefix, so a title of Order becomes 回复：Order
            // in both.
            rtitle = "回复："+info.M_Title;
            mesinfo = "回复："+info.M_Title;
            messagetime=info.M_AddTime.ToShortDateString();
            companyname=info.M_CompanyName;
            linman=info.M_UserName;
			// Phone, mobile, address and title are copied only when the stored value is non-empty,
			// so a blank value leaves the field's empty default.
			if(info.M_PHMa.ToString()!="")
			{linkphone=info.M_PHMa.ToString();}
            if (info.M_FHM.ToString() != "")
            { linkfax = linkfax + "-" + info.M_FHM.ToString(); } 
            if (info.M_Moblie.ToString() != "")
            { moblie = info.M_Moblie.ToString();}
            if (info.M_Adress.ToString() != "")
            { address = info.M_Adress.ToString();}
            if (info.M_Title.ToString() != "")
            { title = info.M_Title.ToString();}
            // M_Sex is compared as text, so only a value whose string form is "true" in any letter
            // case gives 先生; anything else gives 女士.
            if(info.M_Sex.ToString().ToLower()=="true"){sex="先生";}
            else{sex="女士";}


            }
        }
    }
}
}
