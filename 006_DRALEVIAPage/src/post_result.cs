/*
 * Handles the posted form that publishes a business listing. OnLoad turns away non-POST requests,
 * an empty module name, logged-out users, personal accounts, users over their grade's posting
 * quota and, when enabled, a wrong verification code; it then looks up the module and passes it to
 * PostInfo. PostInfo picks a branch by the module's English name or parent English name, fills
 * that kind's model from form fields, inserts it and appends the outcome to message. The new
 * record's id comes back through a ref parameter and goes, with the picture kind from
 * GetAttachmentItem, to UploadManage.Upload.
 */
using System;
using System.Data;
using DRALEVIA.Configuration;
using DRALEVIA.Model;
using DRALEVIA.Core;
using DRALEVIA.Business;
using DRALEVIA.Plugin;
using DRALEVIA.Page.Upload;
using System.Web;

namespace DRALEVIA.Page
{
	public class post_result : ForeBasePage
	{
		/// <summary>
		/// Outcome text: PostInfo appends to it with +=, and a failed verification code sets it to
		/// an error with a back link and stops processing.
		/// </summary>
		protected string message = "";
		protected string usertype = "";
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// ParaseNum starts at 1 and goes to UploadManage.Upload as its count argument.
			// ParaseInfoID stays 0 unless an insert succeeds, because PostInfo assigns its ref
			// argument only on success.
			int ParaseNum = 1;
			long ParaseInfoID = 0;
			// Only a form POST can publish; a plain GET goes back to the post page.
			if (XYRequest.IsPost() == false)
            {
				GotoPage(webInfo.WebDomain + "post." + webInfo.WebSuffix);
				return;
			}
            string MyCode = XYRequest.GetFormString("vcode");
			string ModuleName = XYRequest.GetFormString("hidModuleName");
			// Without hidModuleName there is no module to post into, so the user is sent back to
			// the post page.
			if (ModuleName.Equals(""))
			{
				GotoPage(webInfo.WebDomain + "post." + webInfo.WebSuffix);
			}
            // The module name is added to the redirect so the user comes back to the same module's
            // page after logging in.
            if (CheckUser.CheckUserLogin() == false)
            {
                GotoPage(webInfo.WebDomain + "post." + webInfo.WebSuffix + "?module=" + ModuleName);
                return;
            }
            // The input page's account type and quota checks hold for the posted form too.
            if (userinfo.usertype == false)
            {
                // A usertype of false marks a personal account, which gets a message box linking
                // back to this module's post page.
                GotoMsgBoxPage("个人会员不能发布商业信息！", webInfo.WebDomain + "post." + webInfo.WebSuffix + "?module=" + ModuleName);
                return;
            }
            // Loads the posting permissions for the user's membership grade.
            UserGradePopedomInfo usergradepopinfo = new UserGradePopedom().GetItem(userinfo.gradeid);
            // A LimitDate of 0 means the grade has no time-window quota, and the per-module check
            // is skipped. Otherwise IsAllowPostInfo decides. For example, with LimitDate 30 and a
            // module quota of 10, a refused user is told that only 10 items may be posted within
            // 30 days.
            if (!usergradepopinfo.LimitDate.Equals(0) && !UserGradePopedom.IsAllowPostInfo(ModuleName, userinfo.userid, userinfo.gradeid))
            {
                GotoMsgBoxPage("您当前的会员等级只允许" + usergradepopinfo.LimitDate + "天内发布" + UserGradePopedom.GetAllowPostInfoNumberForModule(userinfo.gradeid, ModuleName) + "条信息", 5, webInfo.WebDomain);
                return;
            }
            // The code is checked only when the site enables it for info posting; otherwise vcode
            // is ignored.
            if (webInfo.IsEnabledValidateCode(ValidateCodeItem.InfoPost) == true)
            {
                if (CheckCode(MyCode) == false)
                {
                    // The module name is URL-encoded and then attribute-encoded so that it stays a
                    // single query value inside the single-quoted href.
                    this.message = "验证码不正确! &nbsp;  <a href='/post_input." + config.suffix + "?module=" + HttpUtility.HtmlAttributeEncode(HttpUtility.UrlEncode(ModuleName)) + "' onclick=''> << 返回</a>";
                    return;
                }
            }
			// Resolves the module's configuration by name. PostInfo and GetAttachmentItem both
			// branch on its EName and PEName.
			ModuleInfo module = this.moduleConfig.GetItem(ModuleName);
			//检查并发布信息
			this.PostInfo(module, userinfo.userid, ref ParaseInfoID);
			if (ParaseNum.Equals(0))
			{
				ParaseNum = 1;
			}
			// Runs after the insert, so the id passed here is either the new record's id or 0 if
			// no insert succeeded.
			UploadManage.Upload(this, GetAttachmentItem(module), ParaseNum, true, ParaseInfoID);
		}
		/// <summary>
		/// Maps the module to its picture kind by English name or parent English name, in the order
		/// offer, machining, investment, service, exhibition; anything else, or null, gets the general
		/// attachment kind.
		/// </summary>
		private AttachmentItem GetAttachmentItem(ModuleInfo module)
		{
			if (module == null)
			{
				return AttachmentItem.Attachment;
			}
			if (module.EName.Equals("offer") || module.PEName.Equals("offer"))
			{
				return AttachmentItem.FImg;
			}
			if (module.EName.Equals("machining") || module.PEName.Equals("machining"))
			{
				return AttachmentItem.WImg;
			}
			if (module.EName.Equals("investment") || module.PEName.Equals("investment"))
			{
				return AttachmentItem.JImg;
			}
			if (module.EName.Equals("service") || module.PEName.Equals("service"))
			{
				return AttachmentItem.ZImg;
			}
			if (module.EName.Equals("exhibition") || module.PEName.Equals("exhibition"))
			{
				return AttachmentItem.ShowInfo;
			}
			return AttachmentItem.Attachment;
		}
        /// <summary>
        /// Publishes one listing for userId, testing the module against offer, machining,
        /// investment, service and exhibition in that order. A module that matches none leaves
        /// message and infoID unchanged. In every branch, an Insert result of 0 or more counts as
        /// success, -1 as a duplicate-name failure and any other negative number as a general
        /// failure. Only success sets infoID, credits IssueInfoAddWebMoney when it is positive and,
        /// except for exhibitions, may mark the record as audited.
        /// </summary>
        public void PostInfo(ModuleInfo module, long userId, ref long infoID)
        {
            // Receives the new record's id from the out parameter of Insert. It is copied to
            // infoID only after a successful insert.
            long ParseInfoID = 0;
            if (module.EName.Equals("offer") || module.PEName.Equals("offer"))//供应
            {
                Supply supply = new Supply();
                SupplyInfo supplyProp = new SupplyInfo();
                supplyProp.UserID = userId;
                // An empty hidTypeId leaves SortID at its default, while a non-numeric value makes
                // Convert.ToInt64 throw a FormatException.
                if (XYRequest.GetFormString("hidTypeId") != "")
                {
                    supplyProp.SortID = Convert.ToInt64(XYRequest.GetFormString("hidTypeId"));
                }
                // The title comes from infotitle and the body from the dralevia field; both pass
                // through RemoveHTMLForEditor before they are stored.
                supplyProp.Title = Utils.RemoveHTMLForEditor(XYRequest.GetFormString("infotitle"));
                supplyProp.InfoContent = Utils.RemoveHTMLForEditor(XYRequest.GetFormString("dralevia"));
                // A missing or unreadable items value falls back to info type 1.
                supplyProp.InfoType = XYRequest.GetFormInt("items", 1);
                // When DateType is true, rad gives the validity in days: rad=30 sets EndTime to
                // now plus 30 days and UseFulDate to 30, and an empty rad leaves both unset.
                // Otherwise UseFulDate is 0 and EndTime is parsed from EndDate, which throws if
                // EndDate is not a valid date.
                if (config.DateType == true)
                {
                    if (XYRequest.GetFormString("rad") != "")
                    {
                        supplyProp.EndTime = Convert.ToDateTime(System.DateTime.Now.AddDays(Convert.ToInt32(XYRequest.GetFormString("rad"))));
                        supplyProp.UseFulDate = Convert.ToInt32(XYRequest.GetFormString("rad"));
                    }
                }
                else
                {
                    supplyProp.UseFulDate = 0;
                    supplyProp.EndTime = Convert.ToDateTime(XYRequest.GetFormString("EndDate"));
                }
                supplyProp.FieldID = 0;
                // The offer form uses the txts field prefix. Quantities that are missing or
                // unreadable default to 0 through GetFormInt.
                supplyProp.Price = MyConvert.GetDecimal(XYRequest.GetFormString("txtsprice"));
                supplyProp.Unit = Utils.RemoveHTMLForEditor(XYRequest.GetFormString("txtsunit"));
                supplyProp.LeastNum = Convert.ToInt32(XYRequest.GetFormInt("txtssmallnum", 0));
                supplyProp.CountNum = Convert.ToInt32(XYRequest.GetFormInt("txtscountnum", 0));
                // Only the value "1" turns the payment flag on; any other value, or a missing
                // field, stores false.
                if (XYRequest.GetFormString("rbIsPayMent") != "")
                {
                    if (XYRequest.GetFormString("rbIsPayMent") == "1")
                        supplyProp.IsPayMent = true;
                    else
                        supplyProp.IsPayMent = false;
                }
                else
                {
                    supplyProp.IsPayMent = false;
                }
                // The count returned here decides success (0 or more), a duplicate name (-1) or
                // another failure.
                int Count = supply.Insert(supplyProp, out ParseInfoID);
                if (Count >= 0)
                {
                    // With InsertInfoAuditingType on, the new row in i_Supply is marked audited
                    // right away. Each branch passes its own table name here.
                    if (webInfo.InsertInfoAuditingType == true)
                    {
                        Auditing audit = new Auditing();
                        audit.UpdatesAuditing(ParseInfoID, "i_Supply", AuditingState.Y);
                    }
                    // Gives the poster the configured reward for each successful post; a reward of
                    // 0 or less skips the update.
                    if (webInfo.IssueInfoAddWebMoney > 0)
                    {
                        UserFictitiouCount userficcount = new UserFictitiouCount();
                        userficcount.UpdateUserFictitiouCount(userId, webInfo.IssueInfoAddWebMoney);
                    }
                    infoID = ParseInfoID;
                    this.message += "信息发布成功,您的信息已提交审核";
                }
                else
                {
                    // Both failure paths end the method after appending their text, and infoID
                    // keeps its incoming value.
                    if (Count == -1)
                    {
                        this.message += "信息发布失败，存在重名信息,请您重新发布";
                        return;
                    }
                    this.message += "信息发布失败,请您重新发布信息";
                }
            }
            else
            {
                // This branch follows the offer branch, but it reads fields prefixed txtc, parses
                // quantities with MyConvert.GetInt32, has no payment flag and audits rows in
                // i_Demand.
                if (module.EName.Equals("machining") || module.PEName.Equals("machining"))//求购
                {
                    DemandInfo demandProp = new DemandInfo();
                    Demand demand = new Demand();
                    demandProp.UserID = userId;
                    if (XYRequest.GetFormString("hidTypeId") != "")
                    {
                        demandProp.SortID = Convert.ToInt64(XYRequest.GetFormString("hidTypeId"));
                    }
                    demandProp.Title = Utils.RemoveHTMLForEditor(XYRequest.GetFormString("infotitle"));
                    demandProp.InfoContent = Utils.RemoveHTMLForEditor(XYRequest.GetFormString("dralevia"));
                    demandProp.InfoType = XYRequest.GetFormInt("items", 1);
                    if (config.DateType == true)
                    {
                        if (XYRequest.GetFormString("rad") != "")
                        {
                            demandProp.EndTime = Convert.ToDateTime(System.DateTime.Now.AddDays(Convert.ToInt32(XYRequest.GetFormString("rad"))));
                            demandProp.UseFulDate = Convert.ToInt32(XYRequest.GetFormString("rad"));
                        }
                    }
                    else
                    {
                        demandProp.EndTime = Convert.ToDateTime(XYRequest.GetFormString("EndDate"));
                        demandProp.UseFulDate = 0;
                    }
                    demandProp.FieldID = 0;
                    demandProp.Price = MyConvert.GetDecimal(XYRequest.GetFormString("txtcprice"));
                    demandProp.Unit = Utils.RemoveHTMLForEditor(XYRequest.GetFormString("txtcunit"));
                    demandProp.LeastNum = MyConvert.GetInt32(XYRequest.GetFormString("txtcsmallnum"));
                    demandProp.CountNum = MyConvert.GetInt32(XYRequest.GetFormString("txtccountnum"));

                    // Demand insert; its result count is read the same way as in the offer branch.
                    int Count = demand.Insert(demandProp, out ParseInfoID);
                    if (Count >= 0)
                    {
                        if (webInfo.InsertInfoAuditingType == true)
                        {
                            Auditing audit = new Auditing();
                            audit.UpdatesAuditing(ParseInfoID, "i_Demand", AuditingState.Y);
                        }
                        if (webInfo.IssueInfoAddWebMoney > 0)
                        {
                            UserFictitiouCount userficcount = new UserFictitiouCount();
                            userficcount.UpdateUserFictitiouCount(userId, webInfo.IssueInfoAddWebMoney);
                        }
                        infoID = ParseInfoID;
                        this.message += "信息发布成功,您的信息已提交审核";
                    }
                    else
                    {
                        if (Count == -1)
                        {
                            this.message += "信息发布失败，存在重名信息,请您重新发布";
                            return;
                        }
                        this.message += "信息发布失败,请您重新发布信息";
                    }
                }
                else
                {
                    // This branch carries no price, unit or quantities. It stores brand, demand
                    // and support texts and a page URL instead, and audits rows in
                    // i_InviteBusinessmaninfo.
                    if (module.EName.Equals("investment") || module.PEName.Equals("investment"))//招商
                    {
                        DRALEVIA.Model.InviteBusinessmanInfo inviteProp = new DRALEVIA.Model.InviteBusinessmanInfo();
                        DRALEVIA.Business.InviteBusinessmanInfo invite = new DRALEVIA.Business.InviteBusinessmanInfo();
                        if (XYRequest.GetFormString("hidTypeId") != "")
                        {
                            inviteProp.SortID = Convert.ToInt64(XYRequest.GetFormString("hidTypeId"));
                        }
                        // The area comes from city when present, then from ckarea, and is
                        // otherwise set to an empty string.
                        if (XYRequest.GetFormString("city") != "")
                        {
                            inviteProp.A_Area = XYRequest.GetFormString("city");
                        }
                        else if (XYRequest.GetFormString("ckarea") != "")
                        {
                            inviteProp.A_Area = XYRequest.GetFormString("ckarea");
                        }
                        else
                        {
                            inviteProp.A_Area = "";
                        }
                        inviteProp.QuondamProduct = Utils.RemoveHTMLForEditor(XYRequest.GetFormString("txtbrand"));
                        inviteProp.Demand = Utils.RemoveHTMLForEditor(XYRequest.GetFormString("txtdemand"));
                        inviteProp.Support = Utils.RemoveHTMLForEditor(XYRequest.GetFormString("txtsupport"));
                        // The page URL is stored as posted, without the RemoveHTMLForEditor pass
                        // applied to the text fields.
                        inviteProp.URL = XYRequest.GetFormString("pageurl");
                        inviteProp.InfoContent = Utils.RemoveHTMLForEditor(XYRequest.GetFormString("dralevia"));
                        inviteProp.InfoType = XYRequest.GetFormInt("items", 1);
                        if (config.DateType == true)
                        {
                            if (XYRequest.GetFormString("rad") != "")
                            {
                                inviteProp.EndTime = Convert.ToDateTime(System.DateTime.Now.AddDays(Convert.ToInt32(XYRequest.GetFormString("rad"))));
                                inviteProp.UseFulDate = Convert.ToInt32(XYRequest.GetFormString("rad"));
                            }
                        }
                        else
                        {
                            inviteProp.EndTime = Convert.ToDateTime(XYRequest.GetFormString("EndDate"));
                            inviteProp.UseFulDate = 0;
                        }
                        inviteProp.FieldID = 0;
                        // Unlike the other branches, the title here is stored exactly as posted.
                        inviteProp.Title = XYRequest.GetFormString("infotitle");
                        inviteProp.UserID = userId;
                        int Count = invite.Insert(inviteProp, out ParseInfoID);
                        if (Count >= 0)
                        {
                            if (webInfo.InsertInfoAuditingType == true)
                            {
                                Auditing audit = new Auditing();
                                audit.UpdatesAuditing(ParseInfoID, "i_InviteBusinessmaninfo", AuditingState.Y);
                            }
                            if (webInfo.IssueInfoAddWebMoney > 0)
                            {
                                UserFictitiouCount userficcount = new UserFictitiouCount();
                                // Credits userinfo.userid, the logged-in user, instead of the
                                // userId argument; the two are the same when OnLoad makes the
                                // call.
                                userficcount.UpdateUserFictitiouCount(userinfo.userid, webInfo.IssueInfoAddWebMoney);
                            }
                            infoID = ParseInfoID;
                            this.message += "信息发布成功,您的信息已提交审核";
                        }
                        else
                        {
                            if (Count == -1)
                            {
                                this.message += "信息发布失败，存在重名信息,请您重新发布";
                                return;
                            }
                            this.message += "信息发布失败,请您重新发布信息";
                        }
                    }
                    else
                    {
                        // In this branch the model type is ServiecInfo and the business class that
                        // inserts it is DRALEVIA.Business.ServiceInfo.
                        if (module.EName.Equals("service") || module.PEName.Equals("service"))//服务
                        {
                            ServiecInfo serviceInfo = new ServiecInfo();
                            if (XYRequest.GetFormString("hidTypeId") != "")
                            {
                                serviceInfo.SortID = Convert.ToInt64(XYRequest.GetFormString("hidTypeId"));
                            }
                            serviceInfo.InfoContent = Utils.RemoveHTMLForEditor(XYRequest.GetFormString("dralevia"));
                            serviceInfo.Title = Utils.RemoveHTMLForEditor(XYRequest.GetFormString("infotitle"));
                            serviceInfo.UserID = userId;
                            // UseFulDate is set from rad before the date branch. When DateType is
                            // false it is then reset to 0, so rad=15 ends up as 0 and EndTime
                            // comes from EndDate.
                            if (XYRequest.GetFormString("rad") != "")
                            {
                                serviceInfo.UseFulDate = Convert.ToInt32(XYRequest.GetFormString("rad"));
                            }
                            if (config.DateType == true)
                            {
                                if (XYRequest.GetFormString("rad") != "")
                                {
                                    serviceInfo.EndTime = Convert.ToDateTime(System.DateTime.Now.AddDays(Convert.ToInt32(XYRequest.GetFormString("rad"))));
                                    serviceInfo.UseFulDate = Convert.ToInt32(XYRequest.GetFormString("rad"));
                                }
                            }
                            else
                            {
                                serviceInfo.EndTime = Convert.ToDateTime(XYRequest.GetFormString("EndDate"));
                                serviceInfo.UseFulDate = 0;
                            }
                            // The info type is read after the dates here, with the same default of
                            // 1.
                            serviceInfo.InfoType = XYRequest.GetFormInt("items", 1);
                            serviceInfo.FieldID = 0;
                            int Count = new DRALEVIA.Business.ServiceInfo().Insert(serviceInfo, out ParseInfoID);
                            if (Count >= 0)
                            {
                                if (webInfo.InsertInfoAuditingType == true)
                                {
                                    Auditing audit = new Auditing();
                                    // Audits the service row in i_ServiceInfo.
                                    audit.UpdatesAuditing(ParseInfoID, "i_ServiceInfo", AuditingState.Y);
                                }
                                if (webInfo.IssueInfoAddWebMoney > 0)
                                {
                                    UserFictitiouCount userficcount = new UserFictitiouCount();
                                    userficcount.UpdateUserFictitiouCount(userId, webInfo.IssueInfoAddWebMoney);
                                }
                                infoID = ParseInfoID;
                                this.message += "信息发布成功,您的信息已提交审核";
                            }
                            else
                            {
                                if (Count == -1)
                                {
                                    this.message += "信息发布失败，存在重名信息,请您重新发布";
                                    return;
                                }
                                this.message += "信息发布失败,请您重新发布信息";
                            }
                        }
                        else if (module.EName.Equals("exhibition") || module.PEName.Equals("exhibition"))//展会，等待后台审核
                        {
                            // The exhibition model comes from GetShowForm(userId). No Auditing
                            // update runs after the insert, so InsertInfoAuditingType has no
                            // effect on exhibitions.
                            int Count = new Show().Insert(GetShowForm(userId), out ParseInfoID);
                            if (Count >= 0)
                            {
                                if (webInfo.IssueInfoAddWebMoney > 0)
                                {
                                    new UserFictitiouCount().UpdateUserFictitiouCount(userId, webInfo.IssueInfoAddWebMoney);
                                }
                                infoID = ParseInfoID;
                                this.message += "信息发布成功,您的信息已提交审核";
                            }
                            else
                            {
                                // One conditional expression selects between the duplicate-name
                                // text and the general failure text.
                                this.message += Count == -1 ? "信息发布失败，存在重名信息,请您重新发布" : "信息发布失败,请您重新发布信息";
                            }
                        }
                    }
                }
            }
        }
	}
}
