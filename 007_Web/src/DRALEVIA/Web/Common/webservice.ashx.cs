/*
 * Serves small HTML fragments and values to front-end pages through one HTTP handler that picks an
 * operation from the AC query value. ProcessRequest stores the request context in a field, and
 * every helper writes through that field. Most operations build an HTML list from a business-layer
 * DataTable and pass it to ResponseWrite, which wraps it in a JavaScript document.write call.
 * ResponseWrite and OnError both end the response, so guard branches that call them need no return
 * of their own. The exceptions are the captcha operation, which stores a generated code in a
 * cookie and the session, and the click counter, which writes plain text.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Script.Services;
using System.Web.Services;
using System.Web.SessionState;

using DRALEVIA.Core;
using DRALEVIA.Business;
using DRALEVIA.Configuration;
using Utils = DRALEVIA.Core.Utils;

namespace DRALEVIA.Web.Common
{
    /// <summary>
    /// Handler 的摘要说明
    /// api接口
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]


    public class Handler : IHttpHandler, IRequiresSessionState
    {
        /// <summary>
        /// Request context for the current call, set first in ProcessRequest; IsReusable returns
        /// false, so each request gets its own handler and this field is not shared.
        /// </summary>
        private HttpContext context;

        #region

        /// <summary>
        /// Dispatches on the normalised AC value; a missing or unknown code goes to OnError, which
        /// writes the default error text and ends the response.
        /// </summary>
        public void ProcessRequest(HttpContext c)
        {
            context = c;
            string action = GetAction();
            if (action.Equals(""))
            {
                OnError();
                return;
            }
            switch (action)
            {
                
                case "xy001":
                    GetValidateCode();
                    break;
                case "xy002":
                    GetAboutNews();
                    break;
                case "xy003":
                    GetAboutProduct();
                    break;
                case "xy004":
                    GetHotSearchKey();
                    break;
                case "xy005":
                    GetClickNum();
                    break;
                default:
                    OnError();
                    break;
            }
           
        }

        private void ResponseWrite(string content)
        {

            // JavaScriptStringEncode escapes quotes and line breaks so the HTML fits inside the
            // double-quoted literal; the page that includes this output as a script then renders
            // the fragment.
            string str = "document.write(\""+HttpUtility.JavaScriptStringEncode(content)+"\");";
            context.Request.ContentType = "text/html";
            context.Response.Write(str);
               
            // Response.End stops the request here, which is why callers can use ResponseWrite as
            // an early exit without a return.
            context.Response.End();
        }

        private string GetAction()
        {
            if (context.Request.QueryString["AC"] == null)
            {
                return "";
            }
            else
            {
                // Trimmed and lower-cased, so "XY001" and " xy001 " both reach the "xy001" case.
                return context.Request.QueryString["AC"].ToString().Trim().ToLower();
            }
        }

        private void OnError(string message)
        {
            // Null and empty both fall back to the default message, so the parameterless overload
            // produces the generic error text.
            if (string.IsNullOrEmpty(message) || message.Equals(""))
            {
                context.Response.Write("异常错误");
            }
            else
            {
                context.Response.Write(message);
            }
            context.Response.End();
        }

        private void OnError()
        {
            OnError(string.Empty);
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
        #endregion

        #region
        /// <summary>
        /// 获取随机验证码
        /// </summary>
        private void GetValidateCode()
        {
            // The same code goes to one of two cookies, chosen by the value query item, and is
            // always stored in the session under VNum.
            string numlog = ValidateCode.Generate();
            if (XYRequest.GetQueryString("value") == "mess")
            {
                Utils.WriteCookie("MessVNum", numlog);
            }
            else
            {
                Utils.WriteCookie("VNum", numlog);
            }
            HttpContext.Current.Session["VNum"] = numlog;
        }

        private void GetAboutNews()
        {
            string Ns_ID = XYRequest.GetQueryString("NewsID");
            string ClassID = XYRequest.GetQueryString("CType");
            string Num = XYRequest.GetQueryString("num");
            // A missing or non-numeric NewsID gives id 0, so both guards end the response with the
            // "no related news" fragment.
            if (Ns_ID.Equals(""))
            {
                this.ResponseWrite("<div align=center>无相关新闻</div>");
            }
            long id = MyConvert.GetInt64(Ns_ID);
            if (id == 0)
            {
                this.ResponseWrite("<div align=center>无相关新闻</div>");
            }
            int num = 0;
            if (!Num.Equals(""))
            {
                num = MyConvert.GetInt32(Num);
            }
            // A missing num, or one that converts to 0, falls back to 5 rows.
            if (num == 0)
            {
                num = 5;//默认摘取5条相关新闻
            }
            News news = new News();
            DataTable dt = news.GetAboutNews(id, num);
            // Both a null table and an empty one end the response here, so the loop below always
            // has rows.
            if (dt == null || dt.Rows.Count < 1)
            {
                this.ResponseWrite("<div align=center>无相关新闻</div>");
            }
            StringBuilder strHtml = new StringBuilder("<ul>");
            foreach (DataRow dr in dt.Rows)
            {
                //资讯的第一个栏目
                string typeId = Utils.RemoveComma(dr["nt_id"].ToString()).Split(',')[0];
                // IsBogusStatic picks the URL form: with typeId 12 and suffix html the channel
                // link is /news/channel-12.html, otherwise /news/channel.html?nt_id=12.
                if (WebInfo.Instance.IsBogusStatic)
                {
                    strHtml.Append("<li>");
                    strHtml.Append("[");
                    strHtml.Append("<a href='/news/channel-").Append(typeId+"."+ WebInfo.Instance.WebSuffix +"'>");
                    strHtml.Append(HttpUtility.HtmlEncode(dr["NT_Name"].ToString()));
                    strHtml.Append("</a>");
                    strHtml.Append("]&nbsp;");
                    strHtml.Append("<a href='/news/content-").Append(dr["ns_id"] + "." + WebInfo.Instance.WebSuffix + "' target='_blank'>");
                    strHtml.Append(HttpUtility.HtmlEncode(dr["ns_newsName"].ToString()));
                    strHtml.Append("</a>  ");
                    // Convert.ToDateTime throws if ns_addtime is DBNull or not a date.
                    strHtml.Append("<span>"+Convert.ToDateTime(dr["ns_addtime"]).ToString("yyyy-MM-dd"));
                    strHtml.Append("</span>");
                    strHtml.Append("</li>");
                }
                else
                {
                    strHtml.Append("<li>");
                    strHtml.Append("[");
                    strHtml.Append("<a href='/news/channel."+ WebInfo.Instance.WebSuffix +"?nt_id=").Append(typeId + "'>");
                    strHtml.Append(HttpUtility.HtmlEncode(dr["NT_Name"].ToString()));
                    strHtml.Append("</a>");
                    strHtml.Append("]&nbsp;");
                    strHtml.Append("<a href='/news/content." + WebInfo.Instance.WebSuffix + "?ns_id=").Append(dr["ns_id"] + "' target='_blank'>");
                    strHtml.Append(HttpUtility.HtmlEncode(dr["ns_newsName"].ToString()));
                    strHtml.Append("</a>  ");
                    strHtml.Append("<span>" + Convert.ToDateTime(dr["ns_addtime"]).ToString("yyyy-MM-dd"));
                    strHtml.Append("</span>");
                    strHtml.Append("</li>");
                }
            }
            strHtml.Append("</ul>");
            this.ResponseWrite(strHtml.ToString());
        }

        private void GetAboutProduct()
        {
            // Mirrors GetAboutNews: a missing or zero infoID ends with the "no related products"
            // fragment, and num defaults to 5.
            string InfoID = XYRequest.GetQueryString("infoID");
            string ClassID = XYRequest.GetQueryString("CType");
            string Num = XYRequest.GetQueryString("num");
            if (InfoID.Equals(""))
            {
                this.ResponseWrite("<div align=center>无相关产品</div>");
            }
            long id = MyConvert.GetInt64(InfoID);
            if (id == 0)
            {
                this.ResponseWrite("<div align=center>无相关产品</div>");
            }
            int num = 0;
            if (!Num.Equals(""))
            {
                num = MyConvert.GetInt32(Num);
            }
            if (num == 0)
            {
                num = 5;//默认摘取5条相关产品
            }
            Supply supply = new Supply();
            DataTable dt = supply.GetAboutSellInfo(id, num);
            if (dt == null || dt.Rows.Count < 1)
            {
                this.ResponseWrite("<div align=center>无相关产品</div>");
            }
            StringBuilder strHtml = new StringBuilder("<ul>");
            string PicUrl = "";
            foreach (DataRow dr in dt.Rows)
            {
                //缩略图
                PicUrl = WebInfo.Instance.WebDomain + "templates/default/images/WelcomeInfro_32.gif";
                // The custom image is used only when both S_URL and AT_Path are non-empty; they
                // are joined as is, so S_URL must already end where AT_Path begins.
                if (!dr["S_URL"].ToString().Equals("") && !dr["AT_Path"].ToString().Equals(""))
                {
                    PicUrl = dr["S_URL"].ToString() + dr["AT_Path"].ToString();
                }
                if (WebInfo.Instance.IsBogusStatic)
                {
                    strHtml.Append("<li>");
                    // The full encoded title goes in the title attribute, while the visible link
                    // text below is the title after Utils.IsLength(12, ...).
                    strHtml.Append("<a href='/search/sell-offer-").Append(dr["SD_ID"] + "."+ WebInfo.Instance.WebSuffix +"' target='_blank' title='" + HttpUtility.HtmlEncode(dr["SD_Title"].ToString()) + "'>");
                    strHtml.Append("<img src='").Append(HttpUtility.HtmlEncode(PicUrl) + "' />");
                    strHtml.Append("</a><br />");
                    strHtml.Append("<a href='/search/sell-offer-").Append(dr["SD_ID"] + "."+ WebInfo.Instance.WebSuffix +"' target='_blank' title='" + HttpUtility.HtmlEncode(dr["SD_Title"].ToString()) + "'>");
                    strHtml.Append(HttpUtility.HtmlEncode(Utils.IsLength(12, dr["SD_Title"].ToString())));
                    strHtml.Append("</a>");
                    strHtml.Append("</li>");
                }
                else
                {
                    strHtml.Append("<li>");
                    strHtml.Append("<a href='/search/sell." + WebInfo.Instance.WebSuffix + "?flag=offer&infoid=").Append(dr["SD_ID"] + "' target='_blank' title='" + HttpUtility.HtmlEncode(dr["SD_Title"].ToString()) + "'>");
                    strHtml.Append("<img src='").Append(HttpUtility.HtmlEncode(PicUrl) + "' />");
                    strHtml.Append("</a><br />");
                    strHtml.Append("<a href='/search/sell." + WebInfo.Instance.WebSuffix + "?flag=offer&infoid=").Append(dr["SD_ID"]+"' target='_blank' title='"+HttpUtility.HtmlEncode(dr["SD_Title"].ToString())+"'>");
                    strHtml.Append(HttpUtility.HtmlEncode(Utils.IsLength(12, dr["SD_Title"].ToString())));
                    strHtml.Append("</a>");
                    strHtml.Append("</li>");
                }
            }
            strHtml.Append("</ul>");
            this.ResponseWrite(strHtml.ToString());
        }

        /// <summary>
        /// 获取热门搜索框关键词
        /// </summary>
        private void GetHotSearchKey()
        {
            StringBuilder strHtml = new StringBuilder("<ul>");
            // module decides the link target: "job" builds job-list links and every other value,
            // including empty, builds seller_search links.
            string module = XYRequest.GetQueryString("module").ToString();
            SearchKey searchkey = new SearchKey();
            DataTable dt = searchkey.GetTopDataTable(module);
            // A null table ends the response with an empty document.write, so dt.Rows below is
            // never read on null.
            if (dt == null)
            {
                ResponseWrite("");
            }
            // An empty table skips the loop and still writes "<ul></ul>".
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (module != "job")
                    {
                        strHtml.Append("<li><a href='");
                        if (WebInfo.Instance.IsBogusStatic)
                        {
                            strHtml.Append(WebInfo.Instance.WebDomain);
                            strHtml.Append("search/seller_search");
                            strHtml.Append("-");

                            // In static form the sort and name fill dash-separated slots, e.g.
                            // SK_Sort "sell" and SK_Name "pump" give
                            // {WebDomain}search/seller_search-sell--pump-------.html.
                            strHtml.Append(HttpUtility.HtmlEncode(dt.Rows[i]["SK_Sort"].ToString()));
                            strHtml.Append("--");
                            strHtml.Append(HttpUtility.HtmlEncode(dt.Rows[i]["SK_Name"].ToString()));
                            strHtml.Append("-------");
                            strHtml.Append(".");
                            strHtml.Append(WebInfo.Instance.WebSuffix);
                        }
                        else
                        {
                            strHtml.Append(WebInfo.Instance.WebDomain);
                            strHtml.Append("search/seller_search");
                            strHtml.Append(".");
                            strHtml.Append(WebInfo.Instance.WebSuffix);

                            strHtml.Append("?flag=");
                            strHtml.Append(HttpUtility.HtmlEncode(dt.Rows[i]["SK_Sort"].ToString()));
                            strHtml.Append("&keyword=");
                            strHtml.Append(HttpUtility.HtmlEncode(dt.Rows[i]["SK_Name"].ToString()));
                        }
                        strHtml.Append("' target='_blank'>");
                        strHtml.Append(HttpUtility.HtmlEncode(dt.Rows[i]["SK_Name"].ToString()));
                        strHtml.Append("</a></li>");
                    }
                    else
                    {
                        strHtml.Append("<li><a href='");
                        if (WebInfo.Instance.IsBogusStatic)
                        {
                            // Job static links carry only the keyword, e.g. "pump" gives
                            // {WebDomain}job/list------pump----.html.
                            strHtml.Append(WebInfo.Instance.WebDomain);
                            strHtml.Append("job/list");
                            strHtml.Append("------");
                            strHtml.Append(HttpUtility.HtmlEncode(dt.Rows[i]["SK_Name"].ToString()));
                            strHtml.Append("----");
                            strHtml.Append(".");
                            strHtml.Append(WebInfo.Instance.WebSuffix);
                        }
                        else
                        {
                            strHtml.Append(WebInfo.Instance.WebDomain);
                            strHtml.Append("job/list");
                            strHtml.Append(".");
                            strHtml.Append(WebInfo.Instance.WebSuffix);

                            strHtml.Append("?keyword=");
                            strHtml.Append(HttpUtility.HtmlEncode(dt.Rows[i]["SK_Name"].ToString()));
                        }
                        strHtml.Append("' target='_blank'>");
                        strHtml.Append(HttpUtility.HtmlEncode(dt.Rows[i]["SK_Name"].ToString()));
                        strHtml.Append("</a></li>");
                    }
                }
            }
            strHtml.Append("</ul>");
            ResponseWrite(strHtml.ToString());
        }

        /// <summary>
        /// 信息详细页、商铺页的点击数（页面脚本 GetClickNum 调用）：module、flag、id、uid 为页面给出的值，
        /// add=0 时只取不加；返回点击数的文字
        /// </summary>
        private void GetClickNum()
        {
            // The count is incremented unless add is exactly "0"; a uid that does not convert goes
            // in as 0.
            int num = XYInfo.GetClickNum(XYRequest.GetQueryString("module"), XYRequest.GetQueryString("flag"), XYRequest.GetQueryString("id"),
                MyConvert.GetInt64(XYRequest.GetQueryString("uid")), XYRequest.GetQueryString("add") != "0");
            context.Response.ContentType = "text/plain";
            // A negative count writes an empty body; this text reply does not go through
            // ResponseWrite and does not end the response.
            context.Response.Write(num < 0 ? "" : num.ToString());
        }
        #endregion
    }
}
