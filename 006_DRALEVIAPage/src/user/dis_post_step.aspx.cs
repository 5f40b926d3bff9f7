/*
 * Handles the second step of posting a supply, processing, investment, service or exhibition
 * listing for a logged-in member. On a GET it resolves the module from the ename query value,
 * enforces the member grade's posting quota, and picks the attachment category and payment flag.
 * On a POST it saves only when the referrer is this same page for the same module, and then calls
 * add. add copies the posted form into that module's model, inserts it through the matching
 * business class, marks it for auditing and credits site currency when configured, and redirects
 * to step 2. OnLoad then passes the grade's picture limit and the resulting info id to
 * UploadManage.Upload.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DRALEVIA.Business;
using DRALEVIA.Model;
using DRALEVIA.Configuration;
using DRALEVIA.Core;
using DRALEVIA.Page.Upload;

namespace DRALEVIA.Page.user
{
    /// <summary>
    /// 发布信息第二步
    /// </summary>
    public partial class dis_post_step : UserBasePage
    {
        protected UserRegInfo ur = new UserRegInfo();
        protected Model.InviteBusinessmanInfo ei = new Model.InviteBusinessmanInfo();
        protected string ptype = "";
        protected string fieldinnerhtml = "";            //帅选设置区HTML
        protected string infoname = "";          //当前操作模型名称
        protected string infotitle = "";            //当前模型标题
        protected string initvalue = "";        //隐藏域的值
        protected string infotypestr = "";     //信息类型列表
        DRALEVIA.Business.UserInfo userBLL = new DRALEVIA.Business.UserInfo();
        UserGradePopedom ugpBLL = new UserGradePopedom();
        UserGradePopedomInfo ugpinfo = new UserGradePopedomInfo();
        /// <summary>
        /// Set from the ename query value on both GET and POST; add picks its branch by testing
        /// EName first and then PEName against each module keyword.
        /// </summary>
        protected ModuleInfo module;
        /// <summary>
        /// Copied from the grade's UGP_IsPayMent on GET only, so it stays false on a POST.
        /// </summary>
        protected Boolean ispayment;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.OnLoadEvents = "buiness();";
            // Stays 0 on a GET or when the referrer check fails; add sets it to -1 and then to the
            // new row id if the insert succeeds.
            long infoId = 0;
            // CompanyOffer is the default; the module-based choice below runs only on GET, so a
            // POST always reaches the final Upload call with CompanyOffer.
            AttachmentItem _AttachmentItem = AttachmentItem.CompanyOffer;
            if (!XYRequest.IsPost())
            {
                string sname = XYRequest.GetQueryString("ename");
                this.module = moduleConfig.GetItem(sname);
                ugpinfo = ugpBLL.GetItem(userinfo.gradeid);

                // The quota applies only when the grade has a nonzero LimitDate and
                // IsAllowPostInfo refuses this module for this user. The message then names that
                // day window and the per-module count.
                if (!ugpinfo.LimitDate.Equals(0) && (!UserGradePopedom.IsAllowPostInfo(sname, userinfo.userid, userinfo.gradeid)))
                {
                    int allowinfonum = UserGradePopedom.GetAllowPostInfoNumberForModule(userinfo.gradeid, this.module.EName);
                    GotoMsgBoxPage("您当前的会员等级只允许" + ugpinfo.LimitDate + "天内发布" + allowinfonum + "条信息", 5, config.WebURL + "user/infoselect." + config.Suffix);
                }
                // A module matches a category when either its own EName or its parent PEName
                // equals the keyword. The first match wins, and a module matching none keeps
                // CompanyOffer.
                if (this.module.EName.Equals("offer") || this.module.PEName.Equals("offer"))
                {
                    _AttachmentItem = AttachmentItem.CompanyOffer;
                }
                else if (this.module.EName.Equals("machining") || this.module.PEName.Equals("machining"))
                {
                    _AttachmentItem = AttachmentItem.CompanyMachining;
                }
                else if (this.module.EName.Equals("investment") || this.module.PEName.Equals("investment"))
                {
                    _AttachmentItem = AttachmentItem.CompanyInvestment;
                }
                else if (this.module.EName.Equals("service") || this.module.PEName.Equals("service"))
                {
                    _AttachmentItem = AttachmentItem.CompanyService;
                }

                infoname = this.module.CName;
                if (ugpinfo.UGP_IsPayMent)
                {
                    this.ispayment = true;
                }
                else
                {
                    this.ispayment = false;
                }
            }
            else
            {
                // On POST the module is read again from the query string, because field values set
                // during the GET request are not available here.
                this.module = moduleConfig.GetItem(XYRequest.GetQueryString("ename"));
                // The expected referrer is this page's full URL for the same module. The
                // comparison below lowercases both sides, so only letter case may differ.
                string checkfrom = webInfo.WebDomain + "user/dis_post_step." + webInfo.WebSuffix + "?ename=" + this.module.EName;
                Uri referrer = System.Web.HttpContext.Current.Request.UrlReferrer;
                string sfrom = referrer == null ? "" : referrer.ToString();//需要判断格式是否为请求地址，防止别人跳转过来
                // When there is no referrer, sfrom is empty and cannot equal checkfrom, so nothing
                // is saved and infoId stays 0.
                if (checkfrom.ToLower().Equals(sfrom.ToLower()))
                {
                    this.add(ref infoId);
                }
            }
            // A grade whose picture limit is 0 is still given 1 upload slot; for example, a limit
            // of 0 becomes v = 1, while a limit of 5 is passed unchanged.
            int v = UserGradePopedom.UploadPicNum(userinfo.gradeid);
            if (v.Equals(0))
            {
                v = 1;
            }
            UploadManage.Upload(this, _AttachmentItem, v, true, infoId);
        }

        /// <summary>
        /// 信息发布
        /// </summary>
        public void add(ref long infoID)
        {
            // -1 marks "nothing saved" and is what the caller sees if the user is not logged in,
            // no module branch matches, or an insert fails.
            infoID = -1;
            if (null == userinfo || userinfo.userid <= 0)
                return;
            // Each branch has the same shape: fill the model from form fields, call Insert with
            // out lastid, and map the result. A result of 0 or more means success, -1 sends
            // type=yes, and any other value sends type=defeate.
            if (this.module.EName.Equals("offer") || this.module.PEName.Equals("offer"))
            {
                Supply BLL = new Supply();
                SupplyInfo infos = new SupplyInfo();
                infos.UserID = userinfo.userid;
                // An empty hidTypeId leaves SortID at the model's default. A non-numeric value
                // makes Convert.ToInt64 throw a FormatException.
                if (XYRequest.GetFormString("hidTypeId") != "")
                {
                    
                    infos.SortID = Convert.ToInt64(XYRequest.GetFormString("hidTypeId"));
                }
                // The title and content (the editor field named dralevia) go through
                // RemoveHTMLForEditor before they are stored.
                infos.Title = Core.Utils.RemoveHTMLForEditor(XYRequest.GetFormString("infotitle"));
                infos.InfoContent = Core.Utils.RemoveHTMLForEditor(XYRequest.GetFormString("dralevia"));

                // items falls back to 1 when the form does not supply a usable integer.
                infos.InfoType = XYRequest.GetFormInt("items", 1);
                // In days mode, EndTime is now plus rad days and UseFulDate records rad; for
                // example, rad = 30 posted today gives an end time 30 days from now. If rad is
                // empty, neither field is set.
                if (config.DateType)
                {
                    if (XYRequest.GetFormString("rad") != "")
                    {
                        infos.EndTime = Convert.ToDateTime((DateTime.Now.AddDays(Convert.ToInt32(XYRequest.GetFormString("rad")))));
                        infos.UseFulDate = Convert.ToInt32(XYRequest.GetFormString("rad"));
                    }
                }
                else
                {
                    // In the other mode the member's own EndDate is parsed. A missing or
                    // unparseable date makes Convert.ToDateTime throw.
                    infos.UseFulDate = 0;
                    infos.EndTime = Convert.ToDateTime(XYRequest.GetFormString("EndDate"));
                }
                
                infos.FieldID = 0;
                // Price, least number and count default to 0 when their boxes are empty.
                // Non-numeric text throws from the Convert call.
                if (XYRequest.GetFormString("txtsprice") != "")
                {
                    infos.Price = Convert.ToDecimal(XYRequest.GetFormString("txtsprice"));
                }
                else
                {
                    infos.Price = 0;
                }
                if (XYRequest.GetFormString("txtsunit") != "")
                {
                    infos.Unit = Core.Utils.RemoveHTMLForEditor(XYRequest.GetFormString("txtsunit"));
                }
                else
                {
                    infos.Unit = "";
                }
                if (XYRequest.GetFormString("txtssmallnum") != "")
                {
                    infos.LeastNum = Convert.ToInt32(XYRequest.GetFormString("txtssmallnum"));
                }
                else
                {
                    infos.LeastNum = 0;
                }
                if (XYRequest.GetFormString("txtscountnum") != "")
                {
                    infos.CountNum = Convert.ToInt32(XYRequest.GetFormString("txtscountnum"));
                }
                else
                {
                    infos.CountNum = 0;
                }
                infos.IsPayMent = false;
                // An upt value of "0" leaves CompanyProductTypeId unset; any other value,
                // including empty, goes through MyConvert.GetInt32.
                if (XYRequest.GetFormString("upt") != "0")
                {
                    infos.CompanyProductTypeId = MyConvert.GetInt32(XYRequest.GetFormString("upt"));
                }
             
                Int64 lastid = 0;
                // lastid receives the new row's id and is used for the audit record, the credited
                // info id and the attachment upload.
                int result = BLL.Insert(infos, out lastid);
                if (result >= 0)
                {
                    //如果开启审核前台的信息需要经过后台审核才能通过
                    if (webInfo.InsertInfoAuditingType)
                    {
                        (new Auditing()).UpdatesAuditing(lastid, "i_supply", AuditingState.UNAUDITING);
                    }

                    // Site currency is credited only when the configured amount is positive, and
                    // it is credited once per successful post.
                    if (webInfo.IssueInfoAddWebMoney > 0)
                    {
                        (new UserFictitiouCount()).UpdateUserFictitiouCount(this.userinfo.userid, webInfo.IssueInfoAddWebMoney);
                    }
                    // Writing the new id into the ref parameter lets OnLoad pass it to its own
                    // Upload call as well.
                    infoID = lastid;
                    // This upload uses a picture count of 0 together with the new info id, tying
                    // the attachments to the record just inserted.
                    Upload.UploadManage.Upload(this, AttachmentItem.CompanyOffer, 0, true, infoID);
                    GotoPage(config.WebURL + "user/dis_post_step_2." + config.Suffix + "?type=success");
                }
                else if (result == -1)
                {
                    GotoPage(config.WebURL + "user/dis_post_step_2." + config.Suffix + "?type=yes");
                }
                else
                {
                    GotoPage(config.WebURL + "user/dis_post_step_2." + config.Suffix + "?type=defeate");
                }
            }
            else if (this.module.EName.Equals("machining") || this.module.PEName.Equals("machining"))
            {
                // The processing module stores a Demand record; its form fields use the txtc
                // prefix instead of the supply form's txts prefix.
                DemandInfo infos = new DemandInfo();
                
                Demand BLL = new Demand();
                infos.UserID = userinfo.userid;
                if (XYRequest.GetFormString("hidTypeId") != "")
                {
                    
                    infos.SortID = Convert.ToInt64(XYRequest.GetFormString("hidTypeId"));
                }
                infos.Title=Core.Utils.RemoveHTMLForEditor(XYRequest.GetFormString("infotitle"));
                infos.InfoContent = Core.Utils.RemoveHTMLForEditor(XYRequest.GetFormString("dralevia"));

                infos.InfoType = XYRequest.GetFormInt("items", 1);
                
                if (config.DateType)
                {
                    if (XYRequest.GetFormString("rad") != "")
                    {
                        infos.EndTime = Convert.ToDateTime((DateTime.Now.AddDays(Convert.ToInt32(XYRequest.GetFormString("rad")))));
                        infos.UseFulDate = Convert.ToInt32(XYRequest.GetFormString("rad"));
                    }
                }
                else
                {
                    infos.EndTime = Convert.ToDateTime(XYRequest.GetFormString("EndDate"));
                    infos.UseFulDate = 0;
                }
                
                infos.FieldID = 0;
                if (XYRequest.GetFormString("txtcprice") != "")
                {
                    infos.Price = Convert.ToDecimal(XYRequest.GetFormString("txtcprice"));
                }
                else
                {
                    infos.Price = 0;
                }
                if (XYRequest.GetFormString("txtcunit") != "")
                {
                    infos.Unit = Core.Utils.RemoveHTMLForEditor(XYRequest.GetFormString("txtcunit"));
                }
                else
                {
                    infos.Unit = "";
                }
                if (XYRequest.GetFormString("txtcsmallnum") != "")
                {
                    infos.LeastNum = Convert.ToInt32(XYRequest.GetFormString("txtcsmallnum"));
                }
                else
                {
                    infos.LeastNum = 0;
                }
                if (XYRequest.GetFormString("txtccountnum") != "")
                {
                    infos.CountNum = Convert.ToInt32(XYRequest.GetFormString("txtccountnum"));
                }
                else
                {
                    infos.CountNum = 0;
                }
                
                Int64 lastid = 0;
                int result = BLL.Insert(infos, out lastid);
                if (result >= 0)
                {
                    //如果开启审核前台的信息需要经过后台审核才能通过
                    if (webInfo.InsertInfoAuditingType)
                    {
                        (new Auditing()).UpdatesAuditing(lastid, "i_Demand", AuditingState.UNAUDITING);
                    }

                    if (webInfo.IssueInfoAddWebMoney > 0)
                    {
                        (new UserFictitiouCount()).UpdateUserFictitiouCount(this.userinfo.userid, webInfo.IssueInfoAddWebMoney);
                    }
                    infoID = lastid;
                    Upload.UploadManage.Upload(this, AttachmentItem.CompanyMachining, 0, true, infoID);
                    GotoPage(config.WebURL + "user/dis_post_step_2." + config.Suffix + "?type=success");
                }
                else if (result == -1)
                {
                    GotoPage(config.WebURL + "user/dis_post_step_2." + config.Suffix + "?type=yes");
                }
                else
                {
                    GotoPage(config.WebURL + "user/dis_post_step_2." + config.Suffix + "?type=defeate");
                }
            }
            else if (this.module.EName.Equals("investment") || this.module.PEName.Equals("investment"))
            {
                // The investment model takes its fields from the brand, demand, support and page
                // URL boxes; UserID is set only after the date fields.
                Model.InviteBusinessmanInfo infos = new Model.InviteBusinessmanInfo();

                Business.InviteBusinessmanInfo BLL = new Business.InviteBusinessmanInfo();
                
                if (XYRequest.GetFormString("hidTypeId") != "")
                {
                    infos.SortID = Convert.ToInt64(XYRequest.GetFormString("hidTypeId"));
                }

                // Choosing the nationwide radio option stores that same literal as the area;
                // otherwise the area comes from the city field.
                if (XYRequest.GetFormString("rbcity") == "全国")
                {
                    infos.A_Area = "全国";
                }
                else
                {
                    infos.A_Area = XYRequest.GetFormString("city");
                }
                infos.QuondamProduct = Core.Utils.RemoveHTMLForEditor(XYRequest.GetFormString("txtbrand"));
                infos.Demand = Core.Utils.RemoveHTMLForEditor(XYRequest.GetFormString("txtdemand"));
                infos.Support = Core.Utils.RemoveHTMLForEditor(XYRequest.GetFormString("txtsupport"));
                // In this branch the URL is stored without going through
                // RemoveHTMLForEditor, unlike the other text fields.
                infos.URL = XYRequest.GetFormString("pageurl");
                infos.InfoContent = Core.Utils.RemoveHTMLForEditor(XYRequest.GetFormString("dralevia"));
                infos.InfoType = XYRequest.GetFormInt("items", 1);
                
                if (config.DateType)
                {
                    if (XYRequest.GetFormString("rad") != "")
                    {
                        infos.EndTime = Convert.ToDateTime((DateTime.Now.AddDays(Convert.ToInt32(XYRequest.GetFormString("rad")))));
                        infos.UseFulDate = Convert.ToInt32(XYRequest.GetFormString("rad"));
                    }
                }
                else
                {
                    infos.EndTime = Convert.ToDateTime(XYRequest.GetFormString("EndDate"));
                    infos.UseFulDate = 0;
                }
                
                infos.FieldID = 0;
                infos.Title = Core.Utils.RemoveHTMLForEditor(XYRequest.GetFormString("infotitle"));
                infos.UserID = userinfo.userid;
                
                Int64 lastid = 0;
                int result = BLL.Insert(infos, out lastid);
                if (result >= 0)
                {
                    //如果开启审核前台的信息需要经过后台审核才能通过
                    if (webInfo.InsertInfoAuditingType)
                    {
                        (new Auditing()).UpdatesAuditing(lastid, "i_InviteBusinessmaninfo", AuditingState.UNAUDITING);
                    }

                    if (webInfo.IssueInfoAddWebMoney > 0)
                    {
                        (new UserFictitiouCount()).UpdateUserFictitiouCount(this.userinfo.userid, webInfo.IssueInfoAddWebMoney);
                    }
                    infoID = lastid;
                    Upload.UploadManage.Upload(this, AttachmentItem.CompanyInvestment, 0, true, infoID);
                    GotoPage(config.WebURL + "user/dis_post_step_2." + config.Suffix + "?type=success");
                }
                else if (result == -1)
                {
                    GotoPage(config.WebURL + "user/dis_post_step_2." + config.Suffix + "?type=yes");
                }
                else
                {
                    GotoPage(config.WebURL + "user/dis_post_step_2." + config.Suffix + "?type=defeate");
                }
            }
            else if (this.module.EName.Equals("service") || this.module.PEName.Equals("service"))
            {
                // The service branch reads no price, unit or quantity fields. Its audit record
                // targets the i_ServiceInfo table.
                ServiecInfo infos = new ServiecInfo();

                ServiceInfo BLL = new ServiceInfo();
                
                
                if (XYRequest.GetFormString("hidTypeId") != "")
                {
                    infos.SortID = Convert.ToInt64(XYRequest.GetFormString("hidTypeId"));
                }
                infos.InfoContent = Core.Utils.RemoveHTMLForEditor(XYRequest.GetFormString("dralevia"));
                
                infos.Title = Core.Utils.RemoveHTMLForEditor(XYRequest.GetFormString("infotitle"));
                infos.UserID = userinfo.userid;
                // UseFulDate is taken from rad before the date block. In the EndDate mode the
                // block then resets it to 0, so the early value survives only in days mode.
                if (XYRequest.GetFormString("rad") != "")
                {
                    infos.UseFulDate = Convert.ToInt32(XYRequest.GetFormString("rad"));
                }
                if (config.DateType)
                {
                    if (XYRequest.GetFormString("rad") != "")
                    {
                        infos.EndTime = Convert.ToDateTime((DateTime.Now.AddDays(Convert.ToInt32(XYRequest.GetFormString("rad")))));
                        infos.UseFulDate = Convert.ToInt32(XYRequest.GetFormString("rad"));
                    }
                }
                else
                {
                    infos.EndTime = Convert.ToDateTime(XYRequest.GetFormString("EndDate"));
                    infos.UseFulDate = 0;
                }


                infos.InfoType = XYRequest.GetFormInt("items", 1);
                infos.FieldID = 0;
                
                int result = 0;
                Int64 lastid = 0;
                result = BLL.Insert(infos, out lastid);
                if (result >= 0)
                {
                    //如果开启审核前台的信息需要经过后台审核才能通过
                    if (webInfo.InsertInfoAuditingType)
                    {
                        (new Auditing()).UpdatesAuditing(lastid, "i_ServiceInfo", AuditingState.UNAUDITING);
                    }

                    if (webInfo.IssueInfoAddWebMoney > 0)
                    {
                        (new UserFictitiouCount()).UpdateUserFictitiouCount(this.userinfo.userid, webInfo.IssueInfoAddWebMoney);
                    }
                    infoID = lastid;
                    Upload.UploadManage.Upload(this, AttachmentItem.CompanyService, 0, true, infoID);
                    GotoPage(config.WebURL + "user/dis_post_step_2." + config.Suffix + "?type=success");
                }
                else if (result == -1)
                {
                    GotoPage(config.WebURL + "user/dis_post_step_2." + config.Suffix + "?type=yes");
                }
                else
                {
                    GotoPage(config.WebURL + "user/dis_post_step_2." + config.Suffix + "?type=defeate");
                }
            }
            else if (this.module.EName.Equals("exhibition") || this.module.PEName.Equals("exhibition"))
            {
                // An exhibition gets no audit record: it waits for the back office to audit it.
                Int64 lastid = 0;
                // An exhibition has no per-field code here: GetShowForm builds the model for the
                // current user, and Show.Insert stores it.
                int result = new Show().Insert(GetShowForm(userinfo.userid), out lastid);
                if (result >= 0)
                {
                    if (webInfo.IssueInfoAddWebMoney > 0)
                    {
                        (new UserFictitiouCount()).UpdateUserFictitiouCount(this.userinfo.userid, webInfo.IssueInfoAddWebMoney);
                    }
                    infoID = lastid;
                    Upload.UploadManage.Upload(this, AttachmentItem.ShowInfo, 0, true, infoID);
                }
                // The nested conditional gives the same mapping as the other branches: success for
                // 0 or more, yes for -1, defeate otherwise. Unlike them, this redirect is a single
                // call placed after the success block.
                GotoPage(config.WebURL + "user/dis_post_step_2." + config.Suffix + "?type=" + (result >= 0 ? "success" : result == -1 ? "yes" : "defeate"));
            }

        }

        /// <summary>
        /// 替换掉原有ID首尾和里面的两个逗号
        /// </summary>
        /// <param name="strAt_ID"></param>
        /// <returns></returns>
        private string ReplaceComma(string strAt_ID)
        {
            // Replace works on non-overlapping pairs from left to right, so ",,," becomes ",," and
            // not a single comma.
            strAt_ID = strAt_ID.Replace(",,", ",");
            // Only one end is trimmed: a leading comma is removed if present, otherwise a trailing
            // one. For example, "1,,2," becomes "1,2", while ",1,2," becomes "1,2,".
            if (strAt_ID.StartsWith(","))
            {
                strAt_ID = strAt_ID.Substring(1);
                return strAt_ID;
            }
            else if (strAt_ID.EndsWith(","))
            {
                strAt_ID = strAt_ID.Substring(0, strAt_ID.Length - 1);
                return strAt_ID;
            }
            else
            {
                return strAt_ID;
            }
        }
    }
}
