/*
 * Builds the HTML (cueinfo) shown around paid news items, with the type query value choosing the
 * mode. With type 0 it asks ChargeNews.GetIsCharged whether the current user, taken from the U_ID
 * cookie, may read item nsid. A negative code produces an error back-link, and 0 produces a
 * confirmation block listing the web-money and cash costs. With type 1 it reports the result code
 * passed back in ret after a charge attempt. Missing or unrecognised parameters set
 * pageinfo.PageError, and user-supplied URLs go through ReturnUrl and are then HTML-attribute
 * encoded.
 */
using System;
using System.Text;
using System.Web;
using DRALEVIA.Core;
using DRALEVIA.Configuration;
using DRALEVIA.Template;
using DRALEVIA.Model;
using DRALEVIA.Business;


namespace DRALEVIA.Page.news
{
    public class Redirect:BasePage
    {
        public long ns_id = 0;
        public short cn_visitpopedom = 0;
        /// <summary>
        /// Filled by reference from GetIsCharged with the item's web-money cost, then shown as text
        /// and in the hwebmoney hidden input.
        /// </summary>
        public int cnconsumewebmoney = 0;
        /// <summary>
        /// Filled by reference from GetIsCharged with the item's cash cost, then shown as text and
        /// in the hmoney hidden input.
        /// </summary>
        public int cnconsumemoney = 0;
        /// <summary>
        /// Stays 0 for a visitor whose U_ID cookie is empty, and GetIsCharged receives that 0.
        /// </summary>
        public long u_id = 0;
        /// <summary>
        /// Page HTML built by the constructor. It stays null when a result code matches no branch,
        /// such as a positive GetIsCharged code or a ret value other than 0, 1 or -1.
        /// </summary>
        public string cueinfo;
        public Redirect()
            : base()
        {
            try
            {
                ChargeNewsSet cnsbll = new ChargeNewsSet();
                ChargeNews cnbll = new ChargeNews();

                if (XYRequest.GetQueryString("type") != "")
                {
                    if (Convert.ToInt32(XYRequest.GetQueryString("type")) == 0)//处理正常查看收费新闻出来的
                    {
                        if (XYRequest.GetQueryString("nsid") != "")
                        {
                            string olds = "#";
                            string news = "#";
                            // The back link defaults to the news index. A supplied old URL is
                            // screened by ReturnUrl, which falls back to that index, and is then
                            // attribute-encoded.
                            if (string.IsNullOrEmpty(XYRequest.GetQueryString("old")))
                            {olds = config.WebURL + "news/"; }
                            else { olds = HttpUtility.HtmlAttributeEncode(ReturnUrl(XYRequest.GetQueryString("old"), config.WebURL + "news/")); }

                            // The forward URL has no real default: a missing or rejected new value
                            // becomes "#".
                            if (string.IsNullOrEmpty(XYRequest.GetQueryString("new"))) { news = "#"; }
                            else { news = HttpUtility.HtmlAttributeEncode(ReturnUrl(XYRequest.GetQueryString("new"), "#")); }

                            // Read from Request.QueryString directly. A non-numeric nsid makes
                            // Convert.ToInt64 throw, which the catch turns into PageError before
                            // rethrowing.
                            ns_id = Convert.ToInt64(System.Web.HttpContext.Current.Request.QueryString["nsid"].ToString());

                            if (!object.Equals(String.Empty, Utils.GetCookie("U_ID").ToString()))
                            {
                                u_id = Convert.ToInt64(Utils.GetCookie("U_ID").ToString());
                            }

                            //type判斷是否扣除用戶金額
                            int ret = cnbll.GetIsCharged(u_id, ns_id, ref this.cnconsumewebmoney, ref this.cnconsumemoney);

                            // -3 means the visitor must first be a member, -2 means insufficient
                            // permission, and any other negative value gives a generic request
                            // error.
                            if (ret < 0)//无法修改, 无权限, 其它错误
                            {
                                if (ret == -3)
                                {
                                    this.cueinfo = "<p><a href=\" " + olds + " \">至少成为会员才能查看该新闻,请先登录或注册.点此返回.</a></p>";
                                }
                                else if (ret == -2)
                                {
                                    this.cueinfo = "<p><a href=\" " + olds + " \">抱歉,您的权限不足.点此返回.</a></p>";
                                }
                                else
                                {
                                    this.cueinfo = "<p><a href=\"" + olds + "\">抱歉,请求出错.点此返回.</a></p>";
                                }
                            }
                            else if (ret == 0)//可以读取新闻
                            {

                                // The hidden hwebmoney, hmoney, NID, geturl and newurl inputs
                                // expose the costs, the item id and both URLs by element id. They
                                // sit next to buttons that call Showok() and Showno().
                                StringBuilder cues = new StringBuilder("");

                                cues.Append("<h2>该新闻为收费新闻,如查看该新闻</h2><br />");
                                cues.Append("<h2>将扣除虚拟货币:" + this.cnconsumewebmoney.ToString() + ",<input type=\"hidden\" id=\"hwebmoney\" value=\"" + this.cnconsumewebmoney.ToString() + "\" />&nbsp;现金货币:" + this.cnconsumemoney.ToString() + "<input type=\"hidden\" id=\"hmoney\" value=\"" + this.cnconsumemoney.ToString() + "\"/><input type=\"hidden\" id=\"NID\" value=\"" + this.ns_id.ToString() + "\" />;</h2>");
                                cues.Append("<p  id=\"valueinfo\"></p>");
                                cues.Append("<h2>");
                                cues.Append("1:点击确定,系统将自动从您帐户扣除该新闻所需的金额<br />");
                                cues.Append("2:点击取消,系统默认放弃查看该新闻并返回您上一页面</h2>");
                                cues.Append("<h2>");
                                cues.Append("<input type=\"button\" value=\"确 定\" id=\"btnbuttonko\" name=\"button\" onclick=Showok(); class=\"button\"/>&nbsp;&nbsp;");
                                cues.Append("<input type=\"button\" value=\"取 消\" id=\"btnbuttonno\" name=\"button\" onclick=Showno(); class=\"button\"/>");
                                cues.Append("<input type=\"hidden\" id=\"geturl\" value=\"" + olds + "\">");
                                cues.Append("<input type=\"hidden\" id=\"newurl\" value=\"" + news + "\">");
                                cues.Append("</h2>");

                                this.cueinfo = cues.ToString();
                            }

                        }
                        else
                        { pageinfo.PageError = 1; }
                    }
                    else if (Convert.ToInt32(XYRequest.GetQueryString("type")) == 1)//处理扣除用户虚拟金额后出来的
                    {
                        if (XYRequest.GetQueryString("ret") != "")
                        {
                            // In type 1 the back link falls back to "#" instead of the news index.
                            string olds = "#";
                            if (string.IsNullOrEmpty(XYRequest.GetQueryString("old"))) { olds = "#"; }
                            else { olds = HttpUtility.HtmlAttributeEncode(ReturnUrl(XYRequest.GetQueryString("old"), "#")); }

                            // 0 means a parameter error, 1 a failed deduction and -1 an
                            // insufficient balance. The -1 case also links to the user/inputmoney
                            // page built from WebURL and Suffix; for example, WebURL "/" with
                            // Suffix "aspx" gives "/user/inputmoney.aspx".
                            int retcheck = Convert.ToInt32(XYRequest.GetQueryString("ret"));

                            if (retcheck == 0)//无法修改
                            { this.cueinfo = "<p><a href=\" " + olds + " \">抱歉,参数错误.请稍后重试,点此返回.</a></p>"; }
                            else if (retcheck == 1)//扣款失败
                            { this.cueinfo = "<p><a href=\" " + olds + " \">扣款失败.请稍后重试,点此返回.</a></p>"; }
                            else if (retcheck == -1)//用户余额不足
                            {
                                string mrurl = config.WebURL + "user/inputmoney." + config.Suffix;
                                this.cueinfo = "<p><a href=\" " + mrurl + " \">抱歉,您的余额不足.您可以: 1.点此前往缴费页面.</a></p>";
                                this.cueinfo += "<p><a href=\" " + olds + " \">2.点此返回.</a></p>";

                            }

                        }
                        else
                        { pageinfo.PageError = 1; }
                    }
                    else
                    { pageinfo.PageError = 1; }
                }
                else
                { pageinfo.PageError = 1; }


            }
            catch (Exception ex)
            {
                // Any exception, including a FormatException from a non-numeric type or ret value,
                // marks the page as errored and then propagates.
                pageinfo.PageError = 1;
                throw ex;
            }
        }

        /// <summary>
        /// Returns fallback when the first colon comes before any '/', '?' or '#' and the text does
        /// not start with http: or https:; otherwise it returns url. For example, "mailto:a" has
        /// its colon at 6 and no delimiter, so it falls back. "page?x=a:b" has '?' at 4 before the
        /// colon at 8, so it passes, and "/news/1" has no colon and passes. The checks run on the
        /// trimmed text, but the untrimmed url is returned.
        /// </summary>
        private static string ReturnUrl(string url, string fallback)
        {
            string value = url.Trim();
            int colon = value.IndexOf(':');
            int end = value.IndexOfAny(new char[] { '/', '?', '#' });
            if (colon >= 0 && (end < 0 || colon < end)
                && !value.StartsWith("http:", StringComparison.OrdinalIgnoreCase)
                && !value.StartsWith("https:", StringComparison.OrdinalIgnoreCase))
            {
                return fallback;
            }
            return url;
        }

    }
}
