/*
 * Lets a logged-in member place an order for a supply listing whose ID comes from the query string
 * parameter infoid. OnLoad runs its checks in a fixed order: login, member record, positive ID,
 * listing exists, and buyer is not the publisher. Each failed check after login sets a pageinfo
 * error and returns early. On a normal request it fills the public fields the page template reads
 * (SEO text, headline, images, publisher details). On a post-back it builds an order from the form
 * fields, inserts it and shows a message page.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using DRALEVIA.Core;
using DRALEVIA.Model;
using DRALEVIA.Business;
using DRALEVIA.Configuration;
namespace DRALEVIA.Page.search
{
	/// <summary>
	/// 在线订购提交数据页面类
	/// </summary>
    public class orderadd : ForeBasePage
    {
        public string ghao = "+86";
        /// <summary>
        /// Publisher ID as text; it stays empty unless the flag resolves to the offer module, and
        /// the publisher lookup further down runs only when it is non-empty.
        /// </summary>
        public String uids = "";										//资料发布者ID
        public SupplyInfo offerinfo = new SupplyInfo();					
        /// <summary>
        /// After the listing is loaded, es and offerinfo refer to the same object.
        /// </summary>
        public SupplyInfo es = new SupplyInfo();					
        public string titleinfo = "";
        public string strfiled = "";
        public string offerurl="";
        public string moduleflag = "";
        public string linkmodule = "";
        /// <summary>
        /// Attachment rows for the listing, filled only on the display path.
        /// </summary>
        public DataTable dtimg = new DataTable();
        /// <summary>
        /// Publisher's basic record, replaced by a lookup when uids is set.
        /// </summary>
        public DRALEVIA.Model.UserInfo eui  = new DRALEVIA.Model.UserInfo();			//用户基本信息
        public UserRegInfo eu = new UserRegInfo();		//用户管理信息

        /// <summary>
        /// Only LinkMan and LinkAddress are assigned in this page; the other contact fields keep
        /// their empty defaults.
        /// </summary>
        public string LinkMan = "";
        public string LinkTel = "";
        public string LinkQuHao = "";
        public string LinkFenJiHao = "";
        public string LinkCard = "";
        public string LinkAddress = "";

        /// <summary>
        /// 页面加载事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            #region 检查用户是否登录
            if (!CheckUser.CheckUserLogin())
            {
                // RawUrl begins with '/', so "/search/orderadd.aspx?infoid=5" becomes
                // "search/orderadd.aspx?infoid=5" after WebURL. UrlEncode keeps its query intact
                // inside the single surl parameter.
                string url = this.config.WebURL + System.Web.HttpContext.Current.Request.RawUrl.TrimStart('/');
                System.Web.HttpContext.Current.Response.Redirect("/Login." + config.suffix + "?surl=" + HttpUtility.UrlEncode(url));
                return;
            }
            #endregion
            #region 判断是否能订购
            Int64 ucode = this.userinfo.userid;
            // A missing or bad infoid is caught by the check below, which rejects any value of
            // zero or less.
            Int64 infoid = MyConvert.GetInt64(XYRequest.GetQueryString("infoid"));

            DRALEVIA.Business.UserInfo userInfoBll = new DRALEVIA.Business.UserInfo();
            DRALEVIA.Model.UserInfo userinfo = new DRALEVIA.Model.UserInfo();
            userinfo = userInfoBll.GetItem(ucode);

            #region 判断是否个人会员(没有审核通过前也算个人会员）
            // No UserInfo record for the logged-in ID means the account counts as a personal
            // member.
            if (userinfo == null)
            {
                //个人不能订购
                pageinfo.MsgboxURL = System.Web.HttpContext.Current.Request.UrlReferrer + "";
                // Appending "" turns a null referrer into an empty string, so the five-second
                // refresh is only added when there is a page to return to.
                if (pageinfo.MsgboxURL != "")
                    pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"5; url=" + pageinfo.MsgboxURL + "\">";
                pageinfo.PageError = 1;
                pageinfo.MsgboxText = "个人会员不能订购商品.";
                return;
            }
            #endregion

            //判断产品Id是否为空
            if (infoid <= 0)
            {
                pageinfo.MsgboxURL = System.Web.HttpContext.Current.Request.UrlReferrer + "";
                if (pageinfo.MsgboxURL != "")
                    pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"5; url=" + pageinfo.MsgboxURL + "\">";
                pageinfo.PageError = 1;
                pageinfo.MsgboxText = "异常错误,产品Id不能为空.";
                return;
            }
            //查出产品对象
            offerinfo = new Supply().GetItem(infoid);
            // The listing is loaded on both normal requests and post-backs, because the order
            // insert below needs its UserID.
            es = offerinfo;
            //判断产品是否为空
            if (offerinfo == null)
            {
                pageinfo.MsgboxURL = System.Web.HttpContext.Current.Request.UrlReferrer + "";
                if (pageinfo.MsgboxURL != "")
                    pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"5; url=" + pageinfo.MsgboxURL + "\">";
                pageinfo.PageError = 1;
                pageinfo.MsgboxText = "产品数据不存在.";
                return;
            }
            //判断提交订单者是否为发布者
            if (ucode == offerinfo.UserID)
            {
                pageinfo.MsgboxURL = System.Web.HttpContext.Current.Request.UrlReferrer + "";
                if (pageinfo.MsgboxURL != "")
                    pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"5; url=" + pageinfo.MsgboxURL + "\">";
                pageinfo.PageError = 1;
                pageinfo.MsgboxText = "您不能订购自己的商品.";
                return;
            }
            #endregion

            #region 订购者默认的联系方式
            // Pre-fills the contact form from the buyer's own record; the address field takes the
            // area value.
            this.LinkMan = userinfo.UI_LinkMan;
            this.LinkAddress = userinfo.UI_Area;
            #endregion
            //搜索引擎优化处理
            seo.Robots = true;
            if (!pageinfo.IsPost)
            {
                // Only a module whose EName or PEName is "offer" continues; any other flag sets
                // PageError and leaves uids empty.
                ModuleInfo EName = moduleConfig.GetItem(XYRequest.GetQueryString("flag"));
                if (EName.EName.Equals("offer") || EName.PEName.Equals("offer"))
                {
                    moduleflag = "offer";
                    linkmodule = "selloffer";
                    // Takes this listing's attachments from XYV_Attachment whose At_Index is
                    // greater than 1.
                    dtimg = Function.GetDataTable(" where DescTabID=" + infoid + " and DescTabName='i_Supply' and At_Index > 1 ", " ", "XYV_Attachment");
                    SEOInfo ss = this.SEO.GetInfoPageSEO(EName.EName);
                    uids = this.offerinfo.UserID.ToString();
                    seo.Title = offerinfo.Title;
                    if (ss != null)
                    {
                        // For title "Pipe" and SEO title "{keyword} supply", the result is
                        // "Pipe_Pipe supply"; keywords use SortName instead of the title.
                        seo.Title = seo.Title + "_" + ss.Title.Replace("{keyword}", offerinfo.Title);
                        seo.Description = ss.Description.Replace("{keyword}", offerinfo.Title);
                        seo.Keywords = ss.Keywords.Replace("{keyword}", offerinfo.SortName);
                        // When IsMatch is set, the category name is appended to the title,
                        // description and keywords.
                        if (ss.IsMatch)
                        {
                            seo.Title = seo.Title + "_" + offerinfo.SortName;
                            seo.Description = seo.Description + "_" + offerinfo.SortName;
                            seo.Keywords = seo.Keywords + "_" + offerinfo.SortName;
                        }
                    }

                    // The listing title passes through FiltrateKeyWord with the publisher ID
                    // before it goes into the inquiry headline.
                    this.titleinfo = "我对您在" + this.config.WebName + "发布的“" + FiltrateKeyWord.LeachKeyWord(this.offerinfo.UserID, this.offerinfo.Title.ToString()) + "”很感兴趣";
                    // A FieldID of 0 means the listing has no extra field markup.
                    if (offerinfo.FieldID != 0)
                    {
                        strfiled = GetFiledInnerHTML(offerinfo.SortID, "offer", offerinfo.FieldID);
                    }
                }
                else
                {
                    pageinfo.PageError = 1;
                }
                if (uids != "")
                {
                    // uids comes only from a UserID, so it parses back to a number.
                    Int64 ids = Convert.ToInt64(uids);						//转换发布人编号
                    DRALEVIA.Business.UserInfo ui = new DRALEVIA.Business.UserInfo();
                    eui = ui.GetItem(ids);
                   
                    try {
                        // An area lookup that throws is ignored, so Area_Name keeps its previous
                        // value.
                        eui.Area_Name = new Area().GetItem(eui.Area_ID).FullNameAll;
                    }
                    catch { }				//转换发布人基本信息
                    UserReg ur = new UserReg();
                    eu = ur.GetItem(ids);
                }
            }
            else
            {
                #region 提交订单
                OrderFormInfo order = new OrderFormInfo();
                order.SD_ID = infoid;
                order.U_ID = ucode;
                order.UR_ID = offerinfo.UserID;
                // Quantity and contact details come from the posted form fields num, linkman,
                // linktel and linkaddress.
                order.OF_Num = MyConvert.GetInt32(XYRequest.GetFormString("num"));
                order.OF_LinkMan = XYRequest.GetFormString("linkman");
                order.OF_LinkTel = XYRequest.GetFormString("linktel");
                order.OF_LinkAddress = XYRequest.GetFormString("linkaddress");
                // An Insert result of zero or more counts as success.
                if (new OrderForm().Insert(order) >= 0)
                {
                    // On success, goes to the listing's detail page in the sell view.
                    GotoMsgBoxPage("订单已发送，供应商会与您联系！", config.WebURL + "search/sell." + config.Suffix + "?flag=offer&infoid=" + infoid);
                }
                else
                {
                    // On failure, returns to this same URL so the buyer can try again.
                    GotoMsgBoxPage("订单发送失败！", System.Web.HttpContext.Current.Request.RawUrl);
                }
                #endregion
            }
           
        }
    }
}
