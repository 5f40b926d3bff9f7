/*
 * Shows the images attached to one listing and builds a link back to that listing's detail page.
 * The flag query value picks the module: it sets the attachment category, the base listing URL,
 * the flag text used in links, and the module name and index link shown on the page. The id or
 * at_id query value then loads image attachments into dtimg. The first row of dtimg supplies
 * imgurl and the id that is appended to url. Everything after the page title and default image
 * happens only when a flag parameter is present, so a request without one keeps the defaults.
 */
namespace DRALEVIA.Page.search
{
    using DRALEVIA.Business;
    using DRALEVIA.Configuration;
    using DRALEVIA.Core;
    using DRALEVIA.Model;
    using System;
    using System.Data;
    using System.Web;

    public class picture : ForeBasePage
    {
        /// <summary>
        /// Image attachment rows shown by the template; with at_id it ends up holding every image
        /// of the listing that owns that attachment.
        /// </summary>
        public DataTable dtimg = new DataTable();
        /// <summary>
        /// Full image address, the first row's S_URL followed by its At_Path; it keeps the
        /// template's placeholder image when no attachment row is found.
        /// </summary>
        public string imgurl = "";
        /// <summary>
        /// Module text placed in detail links, such as "offer"; it stays empty for exhibition and
        /// brand and for unrecognised flags.
        /// </summary>
        public string strflag = "";
        public string strmname = "";
        public string strmurl = "";
        /// <summary>
        /// Link back to the listing, built up from a module base path and then completed with the
        /// attachment's DescTabID.
        /// </summary>
        public string url = "";

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.imgurl = this.config.WebURL + "templates/" + this.config.TemplatePath + "/images/WelcomeInfro_32.gif";
            // Defaults used when flag matches none of the cases below: Brand attachments, an empty
            // id prefix and an empty url base.
            AttachmentItem module = AttachmentItem.Brand;
            string preFix = "";
            this.seo.Title = "图片浏览";
            if (HttpContext.Current.Request.QueryString["flag"] != null)
            {
                ModuleInfo item = null;
                string flag = XYRequest.GetQueryString("flag");
                if (flag != null)
                {
                    // The negated test sends "selloffer" to the final else branch; every other
                    // value falls through the else-if chain below.
                    if (!(flag == "selloffer"))
                    {
                        // Each sell/buy pair uses the same module settings and differs only in the
                        // base path: search/sell for sell flags, search/buy for buy flags.
                        if (flag == "buyoffer")
                        {
                            item = this.moduleConfig.GetItem("offer");
                            this.url = this.config.WebURL + "search/buy";
                            this.strflag = "offer";
                            module = AttachmentItem.Product;
                            preFix = "infoid";
                            // When the module is missing from the module configuration, strmurl
                            // stays empty and a fixed Chinese module name is shown instead.
                            if (item != null)
                            {
                                this.strmurl = this.config.WebURL + item.SEName + "/index." + this.config.Suffix;
                                this.strmname = item.CName;
                            }
                            else
                            {
                                this.strmname = "供应信息";
                            }
                        }
                        else if (flag == "sellmachining")
                        {
                            item = this.moduleConfig.GetItem("machining");
                            this.url = this.config.WebURL + "search/sell";
                            this.strflag = "machining";
                            module = AttachmentItem.Process;
                            this.strflag = "machining";
                            preFix = "infoid";
                            if (item != null)
                            {
                                this.strmurl = this.config.WebURL + item.SEName + "/index." + this.config.Suffix;
                                this.strmname = item.CName;
                            }
                            else
                            {
                                this.strmname = "加工信息";
                            }
                        }
                        else if (flag == "buymachining")
                        {
                            item = this.moduleConfig.GetItem("machining");
                            this.url = this.config.WebURL + "search/buy";
                            this.strflag = "machining";
                            module = AttachmentItem.Process;
                            preFix = "infoid";
                            if (item != null)
                            {
                                this.strmurl = this.config.WebURL + item.SEName + "/index." + this.config.Suffix;
                                this.strmname = item.CName;
                            }
                            else
                            {
                                this.strmname = "加工信息";
                            }
                        }
                        else if (flag == "sellinvestment")
                        {
                            item = this.moduleConfig.GetItem("investment");
                            this.url = this.config.WebURL + "search/sell";
                            this.strflag = "investment";
                            module = AttachmentItem.Bargain;
                            preFix = "infoid";
                            if (item != null)
                            {
                                this.strmurl = this.config.WebURL + item.SEName + "/index." + this.config.Suffix;
                                this.strmname = item.CName;
                            }
                            else
                            {
                                this.strmname = "招商代理信息";
                            }
                        }
                        else if (flag == "buyinvestment")
                        {
                            item = this.moduleConfig.GetItem("investment");
                            this.url = this.config.WebURL + "search/buy";
                            this.strflag = "investment";
                            module = AttachmentItem.Bargain;
                            preFix = "infoid";
                            if (item != null)
                            {
                                this.strmurl = this.config.WebURL + item.SEName + "/index." + this.config.Suffix;
                                this.strmname = item.CName;
                            }
                            else
                            {
                                this.strmname = "招商代理信息";
                            }
                        }
                        else if (flag == "sellservice")
                        {
                            item = this.moduleConfig.GetItem("service");
                            this.url = this.config.WebURL + "search/sell";
                            module = AttachmentItem.Service;
                            this.strflag = "service";
                            preFix = "infoid";
                            if (item != null)
                            {
                                this.strmurl = this.config.WebURL + item.SEName + "/index." + this.config.Suffix;
                                this.strmname = item.CName;
                            }
                            else
                            {
                                this.strmname = "服务信息";
                            }
                        }
                        else if (flag == "buyservice")
                        {
                            item = this.moduleConfig.GetItem("service");
                            this.url = this.config.WebURL + "search/buy";
                            this.strflag = "service";
                            module = AttachmentItem.Service;
                            preFix = "infoid";
                            if (item != null)
                            {
                                this.strmurl = this.config.WebURL + item.SEName + "/index." + this.config.Suffix;
                                this.strmname = item.CName;
                            }
                            else
                            {
                                this.strmname = "服务信息";
                            }
                        }
                        else if (flag == "exhibition")
                        {
                            this.url = this.config.WebURL + "exhibition/info";
                            module = AttachmentItem.ShowInfo;
                            preFix = "infoid";
                            this.strmurl = this.config.WebURL + "exhibition/index." + this.config.Suffix;
                            this.strmname = "展会信息";
                        }
                        else if (flag == "brand")
                        {
                            this.url = this.config.WebURL + "brand/info";
                            module = AttachmentItem.Brand;
                            preFix = "infoid";
                            this.strmurl = this.config.WebURL + "brand/index." + this.config.Suffix;
                            this.strmname = "品牌信息";
                        }
                    }
                    else
                    {
                        item = this.moduleConfig.GetItem("offer");
                        this.url = this.config.WebURL + "search/sell";
                        this.strflag = "offer";
                        module = AttachmentItem.Product;
                        preFix = "infoid";
                        if (item != null)
                        {
                            this.strmurl = this.config.WebURL + item.SEName + "/index." + this.config.Suffix;
                            this.strmname = item.CName;
                        }
                        else
                        {
                            this.strmname = "供应信息";
                        }
                    }
                }
                // The id parameter takes precedence; at_id is read only when id is absent.
                Attachment attachment = new Attachment();
                if (HttpContext.Current.Request.QueryString["id"] != null)
                {
                    // The id is converted to a long and used with the module chosen above to fetch
                    // that listing's image attachments.
                    long id = MyConvert.GetInt64(XYRequest.GetQueryString("id"));
                    this.dtimg = attachment.GetDataTable(id, module, UploadFileType.Image);
                    if (this.dtimg.Rows.Count > 0)
                    {
                        this.imgurl = this.dtimg.Rows[0]["S_URL"].ToString() + this.dtimg.Rows[0]["At_Path"].ToString();
                        // Listings other than the i_ShowInfo and u_Barnd tables get strflag in the
                        // link; the comparison uses the tablename value inherited from the base
                        // page, which this class does not set.
                        if ((this.tablename != "i_ShowInfo") && (this.tablename != "u_Barnd"))
                        {
                            // With BogusStatic, a url of ".../search/sell", strflag "offer",
                            // DescTabID 42 and Suffix "aspx" becomes
                            // ".../search/sell-offer-42.aspx"; otherwise it becomes
                            // ".../search/sell.aspx?flag=offer&infoid=42".
                            if (this.config.BogusStatic)
                            {
                                this.url = this.url + "-" + this.strflag + "-" + this.dtimg.Rows[0]["DescTabID"].ToString() + "." + this.config.Suffix;
                            }
                            else
                            {
                                this.url = this.url + "." + this.config.Suffix + "?flag=" + this.strflag + "&" + preFix + "=" + this.dtimg.Rows[0]["DescTabID"].ToString();
                            }
                        }
                        else if (this.config.BogusStatic)
                        {
                            this.url = this.url + "-" + this.dtimg.Rows[0]["DescTabID"].ToString() + "." + this.config.Suffix;
                        }
                        else
                        {
                            this.url = this.url + "." + preFix + "=" + this.dtimg.Rows[0]["DescTabID"].ToString();
                        }
                    }
                    else if (HttpContext.Current.Request.UrlReferrer != null)
                    {
                        this.url = HttpContext.Current.Request.UrlReferrer.ToString();
                    }
                }
                else if (HttpContext.Current.Request.QueryString["at_id"] != null)
                {
                    // Loads the single attachment named by at_id; if nothing is found, dtimg stays
                    // empty and url keeps its base path.
                    this.dtimg = attachment.GetDataTable(XYRequest.GetQueryString("at_id"));
                    if (this.dtimg.Rows.Count > 0)
                    {
                        this.imgurl = this.dtimg.Rows[0]["S_URL"].ToString() + this.dtimg.Rows[0]["At_Path"].ToString();
                        if ((this.tablename != "i_ShowInfo") && (this.tablename != "u_Barnd"))
                        {
                            if (this.config.BogusStatic)
                            {
                                this.url = this.url + "-" + this.strflag + "-" + this.dtimg.Rows[0]["DescTabID"].ToString() + "." + this.config.Suffix;
                            }
                            else
                            {
                                this.url = this.url + "." + this.config.Suffix + "?flag=" + this.strflag + "&" + preFix + "=" + this.dtimg.Rows[0]["DescTabID"].ToString();
                            }
                        }
                        else if (this.config.BogusStatic)
                        {
                            this.url = this.url + "-" + this.dtimg.Rows[0]["DescTabID"].ToString() + "." + this.config.Suffix;
                        }
                        else
                        {
                            this.url = this.url + "." + preFix + "=" + this.dtimg.Rows[0]["DescTabID"].ToString();
                        }
                        // The link and image are taken from the first row before dtimg is replaced
                        // here with every image attachment sharing that row's DescTabID and
                        // DescTabName, so this call must stay after them.
                        this.dtimg = attachment.GetDataTable(this.dtimg.Rows[0]["DescTabID"].ToString(), this.dtimg.Rows[0]["DescTabName"].ToString(), UploadFileType.Image);
                    }
                }
            }
        }
    }
}
