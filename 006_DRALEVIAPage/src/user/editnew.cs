/*
 * Edits a news item of the member in one of two stores chosen by the query string: N_ID points at
 * a member news record and NS_ID at a contributed site news record. On every load the NS_ID item
 * is fetched into newsinfo first. That item picks the client-side onload script and later serves
 * as the ownership check in EditOtherNews. A GET fills newsinfo for the form, copying title and
 * content from the member news record when N_ID is given. A POST goes to editnews when isflag is 0
 * and to EditOtherNews otherwise. Successful saves go to the matching list page; failures set the
 * message box text and URL.
 */
using System;

using DRALEVIA.Core;
using DRALEVIA.Configuration;

namespace DRALEVIA.Page.user
{
	/// <summary>
	/// 修改新闻。
	/// </summary>
	public class editnew : UserBasePage
	{
		public string ispinglun = "";
		protected DRALEVIA.Model.NewsInfo newsinfo = new DRALEVIA.Model.NewsInfo();

		#region PageLoad和Init
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			pageinfo.PageTitle = "修改公司动态";
			DRALEVIA.Business.News newsbll = new DRALEVIA.Business.News();
			// newsinfo is loaded here on every request, so EditOtherNews can test its Contributor
			// without reading it again; Convert.ToInt32 throws if NS_ID is not a number.
			if(DRALEVIA.Core.XYRequest.GetQueryString("NS_ID").ToString() != "")
			{
				newsinfo = newsbll.GetItem(Convert.ToInt32(DRALEVIA.Core.XYRequest.GetQueryString("NS_ID").ToString()));
				if(newsinfo != null && newsinfo.IsAllowComment)
				{
					// The extra ch() call is added only when the stored item allows comments.
					pageinfo.OnLoadEvents = "basicinfo();which();ch();";
				}
				else
				{
					pageinfo.OnLoadEvents = "basicinfo();which();";
				}
			}
			else
			{
				pageinfo.OnLoadEvents = "basicinfo();which();";
			}


			if(!DRALEVIA.Core.XYRequest.IsPost())
			{
				if(DRALEVIA.Core.XYRequest.GetQueryString("N_ID").ToString() != "")
				{
					DRALEVIA.Business.UserNews Newsbll = new DRALEVIA.Business.UserNews();
					DRALEVIA.Model.UserNewsInfo userNewsInfo = Newsbll.GetItem(Convert.ToInt32(DRALEVIA.Core.XYRequest.GetQueryString("N_ID").ToString()));
					if(userNewsInfo != null)
					{
						// Only title and content carry over from the member news record; the other
						// text fields are set to empty strings so the form starts blank for them.
						newsinfo.Title = userNewsInfo.Title;
						newsinfo.Content = userNewsInfo.Content;
						newsinfo.SubTitle = "";
						newsinfo.TypeIds = "";
						newsinfo.Leadin = "";
						newsinfo.Keyword = "";
					}
				}

				// When both N_ID and NS_ID are given, this reload of the NS_ID item replaces the
				// values just copied from N_ID.
				if(DRALEVIA.Core.XYRequest.GetQueryString("NS_ID").ToString() != "")
				{
					newsinfo = newsbll.GetItem(Convert.ToInt32(DRALEVIA.Core.XYRequest.GetQueryString("NS_ID").ToString()));
					if(newsinfo == null)
					{
						GotoMsgBoxPage("资讯不存在或已经被删除！");
						return;
					}
				}
                
			}
			else
			{
				// Any isflag value other than "0" goes to EditOtherNews.
				if(DRALEVIA.Core.XYRequest.GetQueryString("isflag").ToString().Equals("0"))
				{
					editnews();
				}
				else
				{
					
					EditOtherNews();
				}

			}
		}
		#endregion
		//修改
		private void editnews()
		{
			//判断是否有此条新闻。

			if(DRALEVIA.Core.XYRequest.GetQueryString("N_ID").ToString() != "")
			{
				// An empty string from OwnIds is treated as the item not existing for this user,
				// and no update is made.
				if(OwnIds(DRALEVIA.Core.XYRequest.GetQueryString("N_ID"), "XYV_UserNews", "N_ID") == "")
				{
					GotoMsgBoxPage("资讯不存在或已经被删除！");
					return;
				}
				DRALEVIA.Model.UserNewsInfo usernewsinfo = new DRALEVIA.Model.UserNewsInfo();
				usernewsinfo.NewsId = Convert.ToInt32(DRALEVIA.Core.XYRequest.GetQueryString("N_ID").ToString());//当前编辑的新闻ＩＤ
				usernewsinfo.Title = DRALEVIA.Core.XYRequest.GetFormString("title");
				//obtain from the editor;
				usernewsinfo.Content = Utils.RemoveHTMLForEditor(DRALEVIA.Core.XYRequest.GetFormString("dralevia"));
				
				int _result = 0;				
				DRALEVIA.Business.UserNews newsbll = new DRALEVIA.Business.UserNews();
				_result = newsbll.Update(usernewsinfo);
				
				// Update results of zero or more count as success.
				if(_result >= 0)
				{
					GotoPage(config.WebURL + "user/newlist." + config.Suffix);
				}
				else
				{
					pageinfo.MsgboxText = "修改失败！";
					pageinfo.MsgboxURL = config.WebURL + "user/editnew." + config.Suffix;
				}
			}

		}
		private void EditOtherNews()
		{
			//判断是否有此条新闻。

			if(DRALEVIA.Core.XYRequest.GetQueryString("NS_ID").ToString() != "")
			{
				// Relies on newsinfo loaded in OnLoad: a missing item, or one contributed by
				// another user, is reported as not existing.
				if(newsinfo == null || newsinfo.Contributor != userinfo.userid)
				{
					GotoMsgBoxPage("资讯不存在或已经被删除！");
					return;
				}
				DRALEVIA.Model.NewsInfo usernewsinfo = new DRALEVIA.Model.NewsInfo();
				usernewsinfo.NewsId = Convert.ToInt32(DRALEVIA.Core.XYRequest.GetQueryString("NS_ID").ToString());//当前编辑的新闻ＩＤ
				usernewsinfo.Title = DRALEVIA.Core.XYRequest.GetFormString("title");
				//obtain from the editor;
				usernewsinfo.Content = Utils.RemoveHTMLForEditor(DRALEVIA.Core.XYRequest.GetFormString("dralevia"));
				usernewsinfo.SubTitle = DRALEVIA.Core.XYRequest.GetFormString("othertitle");
				usernewsinfo.TypeIds = DRALEVIA.Core.XYRequest.GetFormString("hidTypeId");
				usernewsinfo.Keyword = DRALEVIA.Core.XYRequest.GetFormString("newskeyword");
				usernewsinfo.Author = DRALEVIA.Core.XYRequest.GetFormString("author");
				usernewsinfo.Origin = DRALEVIA.Core.XYRequest.GetFormString("laiyuan");
				usernewsinfo.Leadin = DRALEVIA.Core.XYRequest.GetFormString("daodu");
				// Only the value 1 turns comments on; any other value, or none, turns them off.
				if(DRALEVIA.Core.XYRequest.GetFormString("ispinglun").Equals("1"))
				{
					usernewsinfo.IsAllowComment = true;
				}
				else
				{
					usernewsinfo.IsAllowComment = false;
				}
				// Besides the form fields, the record is set to fixed values: the domain-news
				// type, the current time as AddTime, a click count of 0, and the current user as
				// contributor. Picture and page fields are cleared, the top, hot, recommend and
				// slide flags are off, and the state is NotAudited, so an edited item goes back to
				// awaiting audit.
				usernewsinfo.Type = DRALEVIA.Model.NewsType.DomainNewsInfoType;
				usernewsinfo.AddTime = System.DateTime.Now.ToString();
				usernewsinfo.ClickNumber = 0;
				usernewsinfo.Contributor = userinfo.userid;
				usernewsinfo.HeadlineNewsUrl = "";
				usernewsinfo.PicUrl = "";
				usernewsinfo.State = DRALEVIA.Model.AuditingState.NotAudited;
				usernewsinfo.IsTop = false;
				usernewsinfo.IsHot = false;
				usernewsinfo.IsCommend = false;
				usernewsinfo.IsSlide = false;
				usernewsinfo.HTMLPage = "";
				usernewsinfo.TopicType = "";
				int _result = 0;				
				DRALEVIA.Business.News newsbll = new DRALEVIA.Business.News();
				_result = newsbll.Update(usernewsinfo);
				
				if(_result >= 0)
				{
					GotoPage(config.WebURL + "user/contributenewslist." + config.Suffix);
				}
				else
				{
					pageinfo.MsgboxText = "修改失败！";
					pageinfo.MsgboxURL = config.WebURL + "user/editnew." + config.Suffix;
				}
			}
		}
	}
}
