/*
 * Shows the detail page for one published entry chosen by the "flag" (module name) and "infoid"
 * query values. OnLoad resolves the module and runs whichever of four branches (offer, machining,
 * investment, service) matches the module's EName or its parent PEName. That branch loads the
 * entry, stops with ShowErrorMsg if it is missing or not audited, and fills the SEO texts, inquiry
 * subject and field HTML. Shared steps then load attachments, quick messages and navigation. When
 * a publisher ID was found, a post-back sends an inquiry; otherwise click-count scripts are queued
 * and the publisher's profile, area and related entries are loaded.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DRALEVIA.Business;
using DRALEVIA.Configuration;
using DRALEVIA.Core;
using DRALEVIA.Model;
using DRALEVIA.Template;
using DRALEVIA.Label;

namespace DRALEVIA.Page.search
{
    /// <summary>
    ///     供求信息详细页面类 继承基类 ForeBasePage
    /// </summary>
    public class sell : ForeBasePage
    {
        public string infoid = "", ghao = "+86";
        public string uids = "";
        /// <summary>
        /// Each of the four entry fields starts as an empty instance, so the later SellBuy
        /// assignment on all four works whichever branch matched; only the matched branch replaces
        /// its field with the loaded record.
        /// </summary>
        public SupplyInfo offerinfo = new SupplyInfo();
        public DemandInfo machininginfo = new DemandInfo();
        public DRALEVIA.Model.InviteBusinessmanInfo investmentinfo = new DRALEVIA.Model.InviteBusinessmanInfo();
        public ServiecInfo serviceinfo = new ServiecInfo();

        public DRALEVIA.Model.UserInfo eui = new DRALEVIA.Model.UserInfo();
        public UserRegInfo eu = new UserRegInfo();
        public FiltrateKeyWord filtrateKeyWordBLL = new FiltrateKeyWord();
        public DataTable dtimg = new DataTable();
        public DataTable dtm;
        public string titleinfo = "";
        public string filedbody = "";
        public string offerurl = "";
        public string linkmodule = "";
        public string areaname = "";
        public SupplyInfo es;
        public DemandInfo ed;
        public DRALEVIA.Model.InviteBusinessmanInfo ibi;
        public ServiecInfo esi;
        protected ModuleInfo module;

        [Obsolete]
        protected string prefix = "";
        [Obsolete]
        protected string postfix = "";
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            seo.Robots = true;
            // 提交的是给发布者的留言时同样先读出信息，以取得发布者
            {

                // These aliases are taken before any branch runs, so they keep pointing at the
                // initial empty instances rather than at the records a branch loads later.
                es = offerinfo;
                ed = machininginfo;
                ibi = investmentinfo;
                esi = serviceinfo;

                 string ename = XYRequest.GetQueryString("flag");
                // A zero ID passes the check below; only a missing flag or a negative ID is
                // rejected here.
                Int64 infoId = MyConvert.GetInt64(XYRequest.GetQueryString("infoid"));//供求信息ID


                if (ename == "" || infoId < 0)
                {
                    ShowErrorMsg("信息不存在或已被删除！");
                    return;
                }

                FiltrateKeyWord filtrateKeyWord = new FiltrateKeyWord();

                // The offer branch uses this template looked up by the requested flag, while the
                // other three branches look it up again by module.EName.
                SEOInfo si = SEO.GetInfoPageSEO(ename);
                module = moduleConfig.GetItem(ename);

                string infoTableName = "";//信息表名
                Int64 sortid=0;//信息类目

                // The branches are separate ifs; matching on PEName lets a child module whose
                // parent is offer reuse this branch and its i_Supply table.
                if (module.EName.Equals("offer") || module.PEName.Equals("offer"))
                {
                    pageinfo.ModuleFlag = "offer";
                    infoTableName = "i_Supply";
                    linkmodule = "selloffer";

                    offerinfo = (new Supply()).GetItem(infoId);
                    // Only entries in the audited state are shown; a null record or any other
                    // state sets the error message and ends OnLoad.
                    if (offerinfo == null || offerinfo.State !=AuditingState.已审)
                    {
                        ShowErrorMsg("信息不存在或未通过审核！");
                        return;
                    }

                    // Keyword filtering runs before the title and category name are read into the
                    // SEO texts and the inquiry subject.
                    FilterKeyWord(offerinfo);
                    uids = offerinfo.UserID.ToString();
                    sortid = offerinfo.SortID;

                    if (si != null)
                    {
                        // The template's {keyword} placeholder takes the entry title in title and
                        // description and the category name in keywords; e.g. a title template
                        // "{keyword} wholesale" with title "Steel pipe" and IsMatch set gives
                        // "Steel pipe wholesale_Pipes".
                        seo.Title = si.Title.Replace("{keyword}", offerinfo.Title);
                        seo.Description = si.Description.Replace("{keyword}", offerinfo.Title);
                        seo.Keywords = si.Keywords.Replace("{keyword}", offerinfo.SortName);

                        if (si.IsMatch)
                        {
                            seo.Title += "_" + offerinfo.SortName;
                            seo.Description += "_" + offerinfo.SortName;
                            seo.Keywords += "," + offerinfo.SortName;
                        }
                    }
                    // When there is no template, or the template produced an empty title, the
                    // entry title is used as the page title.
                    if (seo.Title.Equals(""))
                    {
                        seo.Title = offerinfo.Title;
                    }

                    // Prefills the subject of a message to the publisher, naming the site and the
                    // entry title.
                    titleinfo = "我对您在" + config.WebName + "发布的“" + offerinfo.Title + "”很感兴趣";

                    filedbody = GetFiledInnerHTML(offerinfo.SortID, module.EName, offerinfo.FieldID);
                }

                // Mirrors the offer branch using the demand record and the i_Demand table.
                if (module.EName.Equals("machining") || module.PEName.Equals("machining"))
                {
                    infoTableName = "i_Demand";
                    pageinfo.ModuleFlag = "machining";
                    linkmodule = "sellmachining";

                    machininginfo = (new Demand()).GetItem(infoId);
                    if (machininginfo == null || machininginfo.State != AuditingState.已审)
                    {
                        ShowErrorMsg("信息不存在或未通过审核！");
                        return;
                    }
                    FilterKeyWord(machininginfo);
                    sortid = machininginfo.SortID;
                    si = SEO.GetInfoPageSEO(module.EName);

                    uids = machininginfo.UserID.ToString();
                    
                    if (si != null)
                    {
                        seo.Title = si.Title.Replace("{keyword}", machininginfo.Title);
                        seo.Description = si.Description.Replace("{keyword}", machininginfo.Title);
                        seo.Keywords = si.Keywords.Replace("{keyword}", machininginfo.SortName);

                        if (si.IsMatch)
                        {
                            seo.Title += "_" + machininginfo.SortName;
                            seo.Description += "_" + machininginfo.SortName;
                            seo.Keywords += "," + machininginfo.SortName;
                        }
                    }
                    if (seo.Title.Equals(""))
                    {
                        seo.Title = machininginfo.Title;
                    }


                    titleinfo = "我对您在" + config.WebName + "发布的“" + machininginfo.Title + "”很感兴趣";

                    filedbody = GetFiledInnerHTML(machininginfo.SortID, module.EName, machininginfo.FieldID);

                }

                // Mirrors the offer branch using the invite-businessman record and its table.
                if (module.EName.Equals("investment") || module.PEName.Equals("investment"))
                {
                    infoTableName = "i_InviteBusinessmanInfo";
                    pageinfo.ModuleFlag = "investment";
                    linkmodule = "sellinvestment";

                    investmentinfo = (new DRALEVIA.Business.InviteBusinessmanInfo()).GetItem(infoId);
                    if (investmentinfo == null || investmentinfo.State != AuditingState.已审)
                    {
                        ShowErrorMsg("信息不存在或未通过审核！");
                        return;
                    }

                    FilterKeyWord(investmentinfo);
                    sortid = investmentinfo.SortID;
                    uids = investmentinfo.UserID.ToString();
                    si = SEO.GetInfoPageSEO(module.EName);


                    if (si != null)
                    {
                        seo.Title = si.Title.Replace("{keyword}", investmentinfo.Title);
                        seo.Description = si.Description.Replace("{keyword}", investmentinfo.Title);
                        seo.Keywords = si.Keywords.Replace("{keyword}", investmentinfo.SortName);

                        if (si.IsMatch)
                        {
                            seo.Title += "_" + investmentinfo.SortName;
                            seo.Description += "_" + investmentinfo.SortName;
                            seo.Keywords += "," + investmentinfo.SortName;
                        }
                    }
                    if (seo.Title.Equals(""))
                    {
                        seo.Title = investmentinfo.Title;
                    }

                    titleinfo = "我对您在" + config.WebName + "发布的“" + investmentinfo.Title + "”很感兴趣";

                    filedbody = GetFiledInnerHTML(investmentinfo.SortID, module.EName, investmentinfo.FieldID);

                }

                // Mirrors the offer branch using the service record and the i_ServiceInfo table.
                if (module.EName.Equals("service") || module.PEName.Equals("service"))
                {
                    infoTableName = "i_ServiceInfo";
                    pageinfo.ModuleFlag = "service";
                    linkmodule = "sellservice";

                    serviceinfo = (new ServiceInfo()).GetItem(infoId);
                    if (serviceinfo == null || serviceinfo.State != AuditingState.已审)
                    {
                        ShowErrorMsg("信息不存在或未通过审核！");
                        return;
                    }

                    FilterKeyWord(serviceinfo);
                    sortid = serviceinfo.SortID;
                    uids = serviceinfo.UserID.ToString();
                    si = SEO.GetInfoPageSEO(module.EName);

                    if (si != null)
                    {
                        seo.Title = si.Title.Replace("{keyword}", serviceinfo.Title);
                        seo.Description = si.Description.Replace("{keyword}", serviceinfo.Title);
                        seo.Keywords = si.Keywords.Replace("{keyword}", serviceinfo.SortName);

                        if (si.IsMatch)
                        {
                            seo.Title += "_" + serviceinfo.SortName;
                            seo.Description += "_" + serviceinfo.SortName;
                            seo.Keywords += "," + serviceinfo.SortName;
                        }
                    }
                    if (seo.Title.Equals(""))
                    {
                        seo.Title = serviceinfo.Title;
                    }
                    titleinfo = "我对您在" + config.WebName + "发布的“" + serviceinfo.Title + "”很感兴趣";
                    filedbody = GetFiledInnerHTML(serviceinfo.SortID, module.EName, serviceinfo.FieldID);
                }



               
                //初始化供求


                offerinfo.SellBuy = machininginfo.SellBuy = investmentinfo.SellBuy = serviceinfo.SellBuy = "sell";
                //获取信息附件
                if (infoId > 0)
                {
                    // Attachments are matched by entry ID and the table name set by the matched
                    // branch; At_Index > 1 leaves out indexes 1 and below.
                    dtimg = Function.GetDataTable(" where DescTabID=" + infoId + " and DescTabName='" + infoTableName + "' and At_Index > 1 ", " ", "XYV_Attachment");
                }
                infoid = infoId+"";

                dtm = GetExpressMessage(module.EName);

                UpdateNavigation(module.EName, sortid);
                // uids is set only after a branch has loaded an audited entry, so a missing or
                // unmatched entry skips everything below.
                if (uids != "")
                {
                    // On post-back the inquiry goes to the publisher and OnLoad returns before
                    // click scripts and profile data are prepared.
                    if (pageinfo.IsPost)
                    {
                        SendInquiry(Convert.ToInt64(uids));
                        return;
                    }
                    // Both click-count calls pass the link module, module flag, entry ID and
                    // publisher ID; the login variant adds a trailing '0'.
                    string clickScript = "GetClickNum('"+linkmodule+"','" + pageinfo.ModuleFlag + "','" + infoid + "','" + uids + "')";
                    string loginClickScript = "GetClickNum('" + linkmodule + "','" + pageinfo.ModuleFlag + "','" + infoid + "','" + uids + "','0')";
                    // The login script is embedded inside a single-quoted argument of
                    // attachScript, so its quotes become \' , e.g.
                    // GetClickNum(\'selloffer\',\'offer\',\'12\',\'34\',\'0\').
                    loginClickScript = loginClickScript.Replace("'", "\\'");

                    pageinfo.OnLoadEvents = pageinfo.OnLoadEvents + clickScript +
                                            ";attachScript('LoginUpdate','" + loginClickScript + "');";
                    DRALEVIA.Business.UserInfo uif = new DRALEVIA.Business.UserInfo();
                    eui = uif.GetItem(Convert.ToInt64(uids));
                    // Any failure in the area lookup is swallowed, leaving areaname empty while
                    // the page still renders.
                    try
                    {
                        eui.Area_Name = (new Area()).GetItem(eui.Area_ID).FullNameAll;
                        areaname = eui.Area_Name;
                    }
                    catch
                    { }
                    UserReg uff = new UserReg();
                    eu = uff.GetItem(Convert.ToInt64(uids));
                    pageinfo.AboutInfo = InitAboutInfo(module.EName, MyConvert.GetInt64(uids));
                }
            }
        }
        /// <summary>
        /// Marks the page as an error and sets the message box text; the back URL is the referrer,
        /// and with no referrer the concatenation yields an empty string. Callers return right
        /// after calling it.
        /// </summary>
        private void ShowErrorMsg(string message)
        {
            pageinfo.PageError = 1;
            pageinfo.MsgboxText = message;
            pageinfo.MsgboxURL = HttpContext.Current.Request.UrlReferrer+"";
		}

        /// <summary>
        /// Returns an empty string when AboutInfoNum is zero or negative, otherwise the
        /// related-entry HTML for this module and user, with AboutInfoNum passed as the count; an
        /// empty result becomes a "no related product information" notice.
        /// </summary>
        private string InitAboutInfo(string moduleName, long userId)
        {
            if (webInfo.AboutInfoNum <= 0)
            {
                return "";
            }
            string tableHTML = XYInfo.GetAboutInfo(moduleName, userId, webInfo.AboutInfoNum);
            if (tableHTML.Equals(""))
            {
                return "无相关产品信息！";
            }
            return tableHTML;
        }
    }
}
