/*
 * Shows the prompt for a news item that needs membership, permission or payment, with the case
 * chosen by the type query value, and carries out the charge when that prompt posts back. For type
 * 0 it asks the charge layer whether the current user has paid for the item. It then either builds
 * an HTML message in cueinfo or, on a post, pays and redirects. PayNews sends failures back to
 * this page as type 1 with a ret code, which renders the matching message. Every return URL taken
 * from the query goes through GetLinkUrl before it is used in a link or redirect.
 */
namespace DRALEVIA.Page.news
{
    using System;
    using System.Text;
    using System.Web;
    using System.Web.SessionState;
    using DRALEVIA.Configuration;
    using DRALEVIA.Core;
    using DRALEVIA.Label;
    using DRALEVIA.Business;
    using DRALEVIA.Model;
    using Utils = DRALEVIA.Core.Utils;

	//根据条件进行重定向。
    public class redirect : ForeBasePage
    {
        public  long  newsId ;
		public short cn_visitpopedom ;
		/// <summary>
		/// These amounts are filled by GetIsCharged and written into the hidden inputs of the
		/// payment prompt.
		/// </summary>
		public int cnconsumewebmoney;
		public int cnconsumemoney;
		/// <summary>
		/// Stays 0 when nobody is logged in, and 0 is still passed to the charge check and to Pay.
		/// </summary>
		public long  userId;
		public string cueinfo;

        protected override void OnLoad(EventArgs e)
		{
            base.OnLoad(e);

			DRALEVIA.Business.ChargeNewsSet bll_cnSet = new ChargeNewsSet();
			DRALEVIA.Business.ChargeNews bll_cn = new ChargeNews();
			string urlType = XYRequest.GetQueryString("type").Trim();
			if(urlType.Equals(""))
			{
				pageinfo.PageError=1;
			}
			// An empty or unknown type only flags the page error, and execution continues. None of
			// the branches below match, so cueinfo is never set.
			if(!(urlType.Equals("0") || urlType.Equals("1") || urlType.Equals("2")))
			{
				pageinfo.PageError=1;
			}

			//news
			if(urlType.Equals("0"))
			{
				#region

				if(XYRequest.GetQueryString("nsid") != "")
				{

					string prvurl = XYRequest.GetQueryString("old");

					if(String.IsNullOrEmpty(prvurl))
					{
						prvurl = config.WebURL+"news/";
					}
					// The fallback is applied twice: once for a missing value and again by
					// GetLinkUrl for a rejected one.
					prvurl = GetLinkUrl(prvurl, config.WebURL+"news/");

					string nexturl = XYRequest.GetQueryString("new");

					if(String.IsNullOrEmpty(nexturl))
					{
						nexturl = "#";
					}
					// A nexturl of "#" makes PayNews build the article address from newsId
					// instead.
					nexturl = GetLinkUrl(nexturl, "#");

					this.newsId = Convert.ToInt64(HttpContext.Current.Request.QueryString["nsid"].ToString());

					//check user is login

					if(this.userinfo!=null)
					{

						this.userId = userinfo.userid;
					}
					// Negative results are refusals: -3 means not logged in, -2 means no
					// permission, and any other negative value is an error. 0 means the item must
					// be paid for, and PayNews treats 1 as already paid.
					System.Int32 result = bll_cn.GetIsCharged(this.userId,this.newsId,out this.cnconsumewebmoney,out this.cnconsumemoney);

					// Showok posts here: pay, then back to the article; a member who has paid is not charged again.
					if(pageinfo.IsPost && result >= 0)
					{
						this.PayNews(bll_cn, result, prvurl, nexturl);
						// Returning here stops the payment prompt below from being built after the
						// payment step.
						return;
					}

					if(result<0)
					{
						//if not login
						if(result == -3)
						{
							// The login and register links pass nexturl as surl, JS-escaped and
							// then attribute-encoded, so the member can return to the article
							// afterwards.
							cueinfo = "<p>至少成为会员才能查看该资讯！<br/><br/><a href='" +config.weburl+"login."+config.suffix+"?surl="+ HttpUtility.HtmlAttributeEncode(Utils.JSEscape(nexturl))+"'>现在登录</a>&nbsp;&nbsp;&nbsp;&nbsp;<a href='"+config.weburl +"register."+config.suffix +"?surl=" +HttpUtility.HtmlAttributeEncode(Utils.JSEscape(nexturl)) +"'>注册新会员</a>&nbsp;&nbsp;&nbsp;&nbsp;<a href=\" "+HttpUtility.HtmlAttributeEncode(prvurl) +" \">点此返回</a></p>";

						}

						else if(result == -2)//no power
						{
							cueinfo = "<p><a href=\" "+HttpUtility.HtmlAttributeEncode(prvurl)+" \">抱歉,您的权限不足.点此返回.</a></p>";

						}

						else
						{cueinfo = "<p><a href=\""+HttpUtility.HtmlAttributeEncode(prvurl)+"\">抱歉,请求出错.点此返回.</a></p>";

						}

					}
					//if not pay fee
					else if(result == 0)
					{

						StringBuilder sb = new StringBuilder("");
						sb.Append("<h2>该新闻为收费新闻,查看该资讯.</h2><br />");
						// The hidden fields hwebmoney, hmoney and NID hand the two amounts and the
						// item id to client script. They are numbers, so they are written without
						// encoding.
						sb.Append("<h2>将扣除虚拟货币:" + cnconsumewebmoney + ",<input type=\"hidden\" id=\"hwebmoney\" value=\""+cnconsumewebmoney+"\" />&nbsp;现金货币:"+cnconsumemoney+"<input type=\"hidden\" id=\"hmoney\" value=\""+cnconsumemoney+"\"/><input type=\"hidden\" id=\"NID\" value=\""+newsId+"\" />;</h2>");
                        sb.Append("<p  id=\"valueinfo\"></p>");
						sb.Append("<h2>");
						sb.Append("1:点击确定,系统将自动从您帐户扣除该资讯所需的金额<br />");
						sb.Append("2:点击取消,系统默认放弃查看该资讯并返回上一页面</h2>");
						sb.Append("<h2>");
                        // Showok posts the page back into the payment step above. The hidden
                        // geturl and newurl fields give the script both return targets.
                        sb.Append("<input type=\"button\" value=\"确 定\" id=\"btnbuttonko\" name=\"button\" onclick=Showok(); class=\"button\"/>&nbsp;&nbsp;");
                        sb.Append("<input type=\"button\" value=\"取 消\" id=\"btnbuttonno\" name=\"button\" onclick=Showno(); class=\"button\"/>");
						sb.Append("<input type=\"hidden\" id=\"geturl\" value=\"" + HttpUtility.HtmlAttributeEncode(prvurl) + "\">");
						sb.Append("<input type=\"hidden\" id=\"newurl\" value=\"" + HttpUtility.HtmlAttributeEncode(nexturl) + "\">");
						sb.Append("</h2>");
                        this.cueinfo = sb.ToString();  

					}

				}

				else
				{
					pageinfo.PageError=1;
				}
				#endregion
			}

			//type=1
			if(urlType.Equals("1"))
			{
				#region
				if(XYRequest.GetQueryString("ret") != "")
				{

					string prvurl = XYRequest.GetQueryString("old");

					if(String.IsNullOrEmpty(prvurl))
					{
						prvurl = "#";
					}
					prvurl = GetLinkUrl(prvurl, "#");


					int ret = Convert.ToInt32(XYRequest.GetQueryString("ret"));

					// PayNews sends only -1 (too little money) or 0 (anything else). A ret of 1
					// shows a payment-failure message, and other values leave cueinfo unset.
					if(ret == 0)
					{
						cueinfo = "<p><a href=\" "+HttpUtility.HtmlAttributeEncode(prvurl)+" \">抱歉,参数错误.请稍后重试,点此返回.</a></p>";
					}
					else if(ret == 1)
					{
						cueinfo = "<p><a href=\" "+HttpUtility.HtmlAttributeEncode(prvurl)+" \">扣款失败.请稍后重试,点此返回.</a></p>";
					}
					else if(ret == -1)
					{
						string getMoneyUrl = "";

						// The top-up link is built only from config values, so it is not encoded.
						getMoneyUrl = config.WebURL+"user/inputmoney."+config.Suffix;


						this.cueinfo = "<p><a href=\" "+getMoneyUrl +" \">抱歉,您的余额不足.您可以: 1.点此前往缴费页面.</a></p>";

						this.cueinfo += "<p><a href=\" "+HttpUtility.HtmlAttributeEncode(prvurl) +" \">2.点此返回.</a></p>";
					}
				}
				else
				{
					pageinfo.PageError=1;
				}
				
				#endregion
			}
			//type=2,无权限查看
			if(urlType.Equals("2"))
			{
				string prvurl = XYRequest.GetQueryString("old");
				if(String.IsNullOrEmpty(prvurl))
				{
					prvurl = config.WebURL+"news/";
				}
				prvurl = GetLinkUrl(prvurl, config.WebURL+"news/");

				string nexturl = XYRequest.GetQueryString("new");

				if(String.IsNullOrEmpty(nexturl))
				{
					nexturl = "#";
				}
				nexturl = GetLinkUrl(nexturl, "#");
				// Type 2 needs no id or code and always shows the no-permission message with a
				// back link.
				cueinfo = "<p>您的权限不足以查看此条资讯！<br/><br/><a href=\" "+HttpUtility.HtmlAttributeEncode(prvurl) +" \">点此返回</a></p>";
			}
        }

		/// <summary>
		/// Paid: back to the article (nexturl); otherwise to the payment prompt (type=1: ret=-1 too little money, ret=0 bad request).
		/// </summary>
		private void PayNews(ChargeNews bll_cn, int result, string prvurl, string nexturl)
		{
			// A result of 1 means already paid, so ret becomes 0 without a second charge.
			// Otherwise Pay decides: 0 is success and -1 is too little money.
			int ret = result == 1 ? 0 : bll_cn.Pay(this.userId, this.newsId);
			if(ret == 0)
			{
				if(nexturl == "#")
				{
					// Example: newsId 42 with Suffix "aspx" gives WebURL +
					// "news/content.aspx?ns_id=42".
					nexturl = config.WebURL + "news/content." + config.Suffix + "?ns_id=" + this.newsId;
				}
				GotoPage(nexturl);
				return;
			}
			// prvurl is URL-encoded because it becomes the value of old in the query string, and
			// it passes GetLinkUrl again on the next request.
			GotoPage(config.WebURL + "news/redirect." + config.Suffix + "?type=1&ret=" + (ret == -1 ? -1 : 0)
				+ "&old=" + HttpUtility.UrlEncode(prvurl));
		}

		/// <summary>
		/// Returns url unchanged when it is non-empty, has no control characters, parses as a
		/// relative or absolute URI and, if absolute, uses http or https. In every other case it
		/// returns fallback.
		/// </summary>
		private static string GetLinkUrl(string url, string fallback)
		{
			if(String.IsNullOrEmpty(url))
			{
				return fallback;
			}
			foreach(char c in url)
			{
				if(Char.IsControl(c))
				{
					return fallback;
				}
			}
			Uri uri;
			// The trim affects only the parse; the untrimmed url is what gets returned.
			if(!Uri.TryCreate(url.Trim(), UriKind.RelativeOrAbsolute, out uri))
			{
				return fallback;
			}
			// Example: "mailto:a@b" parses as absolute with scheme mailto and gets the fallback,
			// while "/news/x.aspx" is relative and passes.
			if(uri.IsAbsoluteUri && uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps)
			{
				return fallback;
			}
			return url;
		}
	}

}
