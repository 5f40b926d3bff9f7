/*
 * Displays one join message, chosen by the ID query on a GET, to either of its two parties,
 * together with the other party's contact details. A missing message, or a viewer who is neither
 * UserID nor InfoUserID, gets an error box that refreshes back to the list. The content, title and
 * product text pass through the keyword filter first. ismessage becomes 1 only when the grade
 * check for viewing contacts succeeds.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DRALEVIA.Business;
using DRALEVIA.Core;
using DRALEVIA.Configuration;
using DRALEVIA.Model;

namespace DRALEVIA.Page.user
{
	/// <summary>
	/// joinshow 的摘要说明。
	/// </summary>
	public class joinshow : UserBasePage
	{
		public string content = "";
		public string addtime = "";
		public string linman = "";
		public string linkphone = "";
		public string linkfax = "";
		public string moblie = "";
		public string address = "";
		public string companyname="";
		public string sex = "";
		public string title = "";
		public string email ="";
		public int ismessage=0;
		protected string quondamproduct = "";
		protected string areas = "";
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			pageinfo.PageTitle = "我收到留言详细信息";
			
			pageinfo.OnLoadEvents = "";

			if(!XYRequest.IsPost())
			{
				long id=MyConvert.GetInt64(XYRequest.GetQueryString("ID"));

				DRALEVIA.Business.OnlineJoin onlineJoinBLL = new DRALEVIA.Business.OnlineJoin();

				OnlineJoinInfo onlineJoinInfo = onlineJoinBLL.GetItem(id);

				DRALEVIA.Model.UserInfo infos =null;

				if(onlineJoinInfo==null)
				{
					pageinfo.PageError=1;
					pageinfo.MsgboxText="<a href=\""+config.WebURL+"user/joinlist."+config.Suffix+"\">您要查看的信息不存在！</a>";
					// The meta refresh sends the browser back to joinlist after 2 seconds, and
					// MsgboxURL holds the same address.
					pageinfo.Meta=pageinfo.Meta+"<meta http-equiv=refresh content=\"2; url="+config.WebURL+"user/joinlist."+config.Suffix+"\"> ";	
					pageinfo.MsgboxURL="" + config.WebURL +"user/joinlist."+config.Suffix+"";
					return;
				}else
				{
				   	content=FiltrateKeyWord.LeachKeyWord(onlineJoinInfo.InfoContent);
					addtime=onlineJoinInfo.AddTime.ToString();
					title=FiltrateKeyWord.LeachKeyWord(onlineJoinInfo.Title);
                    quondamproduct = FiltrateKeyWord.LeachKeyWord(onlineJoinInfo.QuondamProduct);

                    areas = onlineJoinInfo.AreaNames;

					DRALEVIA.Model.ContactsControlRetrunValue seecontact=DRALEVIA.Model.ContactsControlRetrunValue.Seccess;

					// When the viewer is UserID, the contact shown is InfoUserID's and the check
					// uses JoinMessage. The reverse case below uses JoinReplay.
					if(onlineJoinInfo.UserID == userinfo.userid)
					{
						infos = new DRALEVIA.Business.UserInfo().GetItem(onlineJoinInfo.InfoUserID);
						seecontact=UserGradePopedom.IsViewContact(onlineJoinInfo.InfoUserID,userinfo.userid,ContactsControlItem.JoinMessage);
						if(seecontact==ContactsControlRetrunValue.Seccess)
                        {
                            this.ismessage = 1;
                        }
						
					}else if(onlineJoinInfo.InfoUserID==userinfo.userid)
					{
						infos = new DRALEVIA.Business.UserInfo().GetItem(onlineJoinInfo.UserID);
						seecontact=UserGradePopedom.IsViewContact(onlineJoinInfo.UserID,userinfo.userid,ContactsControlItem.JoinReplay);
						if(seecontact==ContactsControlRetrunValue.Seccess)
                        {
                            this.ismessage = 1;
                        }
						// Only this side updates the reply flag, and only while HasReply is still
						// false.
						if(onlineJoinInfo.HasReply==false)
						{
							new DRALEVIA.Business.OnlineJoin().UpdateReply(id);//更新已经阅读标志
						}

					}else{
						pageinfo.PageError=1;
						pageinfo.MsgboxText="<a href=\""+config.WebURL+"user/joinlist."+config.Suffix+"\">您没有权限查看该条信息！</a>";
						pageinfo.Meta=pageinfo.Meta+"<meta http-equiv=refresh content=\"2; url="+config.WebURL+"user/joinlist."+config.Suffix+"\"> ";	
						pageinfo.MsgboxURL="" + config.WebURL +"user/joinlist."+config.Suffix+"";
						return;
					}

					// The contact fields are filled whatever the viewing check returned. Only
					// ismessage reflects that outcome.
					linman=infos.UI_LinkMan;
					linkphone = infos.Telephone;
					linkfax = infos.Fax;
					moblie = infos.UI_Mobil;
					address = infos.UI_Area;
					companyname = infos.UI_Name;
					email=infos.UI_Email;

				}
			}
		}
		}

}
