/*
 * Prepares the order form for one supply item. Visitors who are not logged in are sent to the
 * login page. For logged-in users it checks, in order, that their user record exists, that infoid
 * is positive, that the item exists and that someone else owns it. Each failed check sets
 * PageError and a message, and adds a five-second refresh back to the referrer when one is known.
 * When every check passes on a non-post request, the flag query value picks a module; the offer
 * module loads the item's extra images and builds SEO text from the item's title and category
 * name.
 */
namespace DRALEVIA.Page.search
{
    using System;
    using System.Data;
    using System.Web;
    using DRALEVIA.Business;
    using DRALEVIA.Configuration;
    using DRALEVIA.Core;
    using DRALEVIA.Model;
    using DRALEVIA.Template;

    public class orderadd : ForeBasePage
    {
        /// <summary>
        /// Item being ordered: a fresh SupplyInfo until the lookup runs, and null if the lookup
        /// finds nothing.
        /// </summary>
        public SupplyInfo offerinfo = new SupplyInfo();
        /// <summary>
        /// Attachment rows for the item, filled only for the offer module on a non-post load;
        /// otherwise an empty table.
        /// </summary>
        public DataTable dtimg = new DataTable();

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!CheckUser.CheckUserLogin())
            {
                // Absolute address of this page, passed to the login page as surl.
                string curUrl = this.config.WebURL + HttpContext.Current.Request.RawUrl + "";
                HttpContext.Current.Response.Redirect("/Login." + this.config.suffix + "?surl=" + curUrl);
            }
            else
            {
                long userId = this.userinfo.userid;
                // Values of zero or less are rejected by the check below.
                long infoId = MyConvert.GetInt64(XYRequest.GetQueryString("infoid"));
                DRALEVIA.Model.UserInfo item = new DRALEVIA.Model.UserInfo();
                DRALEVIA.Business.UserInfo userBll = new DRALEVIA.Business.UserInfo();
                item = userBll.GetItem(userId);
                // A null record means no user row matches the logged-in id, so the order is
                // refused.
                if (item == null)
                {
                    // Appending an empty string turns a null referrer into an empty string, so the
                    // refresh tag is added only when a referrer exists; every failure branch
                    // follows this pattern.
                    this.pageinfo.MsgboxURL = HttpContext.Current.Request.UrlReferrer + "";
                    if (this.pageinfo.MsgboxURL != "")
                    {
                        this.pageinfo.Meta += "<meta http-equiv=refresh content=\"5; url=" + this.pageinfo.MsgboxURL + "\">";
                    }
                    this.pageinfo.PageError = 1;
                    this.pageinfo.MsgboxText = "个人会员不能订购商品.";
                }
                else if (infoId <= 0L)
                {
                    this.pageinfo.MsgboxURL = HttpContext.Current.Request.UrlReferrer + "";
                    if (this.pageinfo.MsgboxURL != "")
                    {
                        this.pageinfo.Meta += "<meta http-equiv=refresh content=\"5; url=" + this.pageinfo.MsgboxURL + "\">";
                    }
                    this.pageinfo.PageError = 1;
                    this.pageinfo.MsgboxText = "异常错误,产品Id不能为空.";
                }
                else
                {
                    this.offerinfo = new DRALEVIA.Business.Supply().GetItem(infoId);
                    if (this.offerinfo == null)
                    {
                        this.pageinfo.MsgboxURL = HttpContext.Current.Request.UrlReferrer + "";
                        if (this.pageinfo.MsgboxURL != "")
                        {
                            this.pageinfo.Meta += "<meta http-equiv=refresh content=\"5; url=" + this.pageinfo.MsgboxURL + "\">";
                        }
                        this.pageinfo.PageError = 1;
                        this.pageinfo.MsgboxText = "产品数据不存在.";
                    }
                    else if (userId == this.offerinfo.UserID)
                    {
                        this.pageinfo.MsgboxURL = HttpContext.Current.Request.UrlReferrer + "";
                        if (this.pageinfo.MsgboxURL != "")
                        {
                            this.pageinfo.Meta += "<meta http-equiv=refresh content=\"5; url=" + this.pageinfo.MsgboxURL + "\">";
                        }
                        this.pageinfo.PageError = 1;
                        this.pageinfo.MsgboxText = "您不能订购自己的商品.";
                    }
                    else
                    {
                        // Runs before any SEO field is built from the item.
                        this.FilterKeyWord(this.offerinfo);
                        base.seo.Robots = true;
                        // The image lookup and SEO setup run only on a first request, not on a
                        // post back.
                        if (!this.pageinfo.IsPost)
                        {
                            ModuleInfo moduleInfo = this.moduleConfig.GetItem(XYRequest.GetQueryString("flag"));
                            // Accepts the offer module itself or a module whose parent is offer;
                            // any other flag marks the page as an error.
                            if (moduleInfo.EName.Equals("offer") || moduleInfo.PEName.Equals("offer"))
                            {
                                // Selects attachments linked to this supply item whose At_Index is
                                // above 1.
                                this.dtimg = Function.GetDataTable(" where DescTabID=" + infoId + " and DescTabName='i_Supply' and At_Index > 1 ", " ", "XYV_Attachment");
                                SEOInfo iItem = base.SEO.GetInfoPageSEO(moduleInfo.EName);
                                base.seo.Title = this.offerinfo.Title;
                                if (iItem != null)
                                {
                                    // Example: item title Lamp and template title "{keyword}
                                    // price" give "Lamp_Lamp price"; if IsMatch is set and the
                                    // category is Lighting, it becomes "Lamp_Lamp price_Lighting".
                                    this.seo.Title += "_" + iItem.Title.Replace("{keyword}", this.offerinfo.Title);
                                    base.seo.Description = iItem.Description.Replace("{keyword}", this.offerinfo.Title);
                                    // Keywords are filled with the category name, not the item
                                    // title.
                                    base.seo.Keywords = iItem.Keywords.Replace("{keyword}", this.offerinfo.SortName);
                                    if (iItem.IsMatch)
                                    {
                                        this.seo.Title += "_" + this.offerinfo.SortName;
                                        this.seo.Description += "_" + this.offerinfo.SortName;
                                        this.seo.Keywords += "," + this.offerinfo.SortName;
                                    }
                                }
                            }
                            else
                            {
                                this.pageinfo.PageError = 1;
                            }
                        }
                    }
                }
            }
        }
    }
}
