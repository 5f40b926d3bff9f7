/*
 * Handles the posted form for publishing a business listing. OnLoad checks, in order, that the
 * request is a POST, that the user is logged in, that the account is a company member, that the
 * grade's posting quota allows it and, if enabled, that the captcha matches. Each failed check
 * redirects or sets message and stops before saving anything. PostInfo then picks one of four
 * listing kinds from the module names, saves the record, optionally adds an auditing row and
 * credits virtual money. OnLoad passes the new record id from PostInfo, together with the
 * attachment category, to UploadManage.Upload.
 */
using DRALEVIA.Business;
using DRALEVIA.Configuration;
using DRALEVIA.Core;
using DRALEVIA.Model;
using System;
namespace DRALEVIA.Page
{
	public partial class post_result : ForeBasePage
	{
		protected string message = "";
		protected string usertype = "";
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			int upmode = 1;
			// Receives the new record id from PostInfo; it stays 0 when the insert fails or the
			// module matches no branch.
			long newsId = 0;
			// A plain GET is sent back to the posting page instead of being processed.
			if (!XYRequest.IsPost())
			{
				GotoPage(webInfo.WebDomain + "post." + webInfo.WebSuffix);
				return;
			}
			string vcode = XYRequest.GetFormString("vcode");
			string modulecode = XYRequest.GetFormString("hidModuleName");
			if (modulecode.Equals(""))
			{
				GotoPage(webInfo.WebDomain + "post." + webInfo.WebSuffix);
			}
			if (!DRALEVIA.Business.CheckUser.CheckUserLogin())
			{
				// The module code is carried in the query string so the user returns to the same
				// posting form.
				GotoPage(webInfo.WebDomain + "post." + webInfo.WebSuffix + "?module=" + modulecode);
				return;
			}	
			// A false usertype means a personal member, who is shown a message box and redirected
			// back to the posting form.
			if (!userinfo.usertype)
			{
				GotoMsgBoxPage("个人会员不能发布商业信息！", webInfo.WebDomain + "post." + webInfo.WebSuffix + "?module=" + modulecode);
				return;
			}
			UserGradePopedomInfo gradeInfo = new UserGradePopedom().GetItem(userinfo.gradeid);
			// A LimitDate of 0 turns off the quota check. Otherwise IsAllowPostInfo decides, and
			// the message reports both limits, e.g. LimitDate 30 with 10 allowed reads as 10 items
			// within 30 days.
			if (gradeInfo.LimitDate != 0 && !UserGradePopedom.IsAllowPostInfo(modulecode, userinfo.userid, userinfo.gradeid))
			{
				GotoMsgBoxPage("您当前的会员等级只允许" + gradeInfo.LimitDate + "天内发布" + UserGradePopedom.GetAllowPostInfoNumberForModule(userinfo.gradeid, modulecode) + "条信息", 5, webInfo.WebDomain);
				return;
			}
			if (webInfo.IsEnabledValidateCode(DRALEVIA.Configuration.ValidateCodeItem.FrontSubInfo))
			{
				// The comparison ignores case. On a mismatch the back link to post_input is built
				// with the module URL-encoded and then HTML-encoded, and the method returns before
				// the save.
				if (Utils.GetSession("VNum").ToLower() != vcode.ToLower())
				{
					message = "验证码不正确! &nbsp;  <a href='/post_input." + config.suffix + "?module=" + System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.UrlEncode(modulecode)) + "' onclick=''> << 返回</a>";
					return;
				}
			}
			ModuleInfo module = this.moduleConfig.GetItem(modulecode);
			PostInfo(module, userinfo.userid, ref newsId);
			if (upmode.Equals(0))
			{
				upmode = 1;
			}
			// Upload runs even after a failed insert, in which case newsId is still 0.
			DRALEVIA.Page.Upload.UploadManage.Upload(this, GetAttachmentItem(module), upmode, true, newsId);
		}
		/// <summary>
		/// Maps a module to its attachment category by its own EName or its parent's PEName. It
		/// uses the same four names as PostInfo, the first match wins, and a null module or an
		/// unknown name gives Other.
		/// </summary>
		private DRALEVIA.Model.AttachmentItem GetAttachmentItem(ModuleInfo module)
		{
			if (module == null)
			{
				return DRALEVIA.Model.AttachmentItem.Other;
			}
			if (module.EName.Equals("offer") || module.PEName.Equals("offer"))
			{
				return DRALEVIA.Model.AttachmentItem.i_Supply;
			}
			if (module.EName.Equals("machining") || module.PEName.Equals("machining"))
			{
				return DRALEVIA.Model.AttachmentItem.i_Demand;
			}
			if (module.EName.Equals("investment") || module.PEName.Equals("investment"))
			{
				return DRALEVIA.Model.AttachmentItem.i_InviteBusinessmaninfo;
			}
			if (module.EName.Equals("service") || module.PEName.Equals("service"))
			{
				return DRALEVIA.Model.AttachmentItem.i_ServiceInfo;
			}
			return DRALEVIA.Model.AttachmentItem.Other;
		}
		/// <summary>
		/// Each branch reads the form into its model, calls Insert and appends a result text to
		/// message. If no name matches, nothing is inserted and infoID is left unchanged.
		/// </summary>
		public void PostInfo(ModuleInfo module, long userId, ref long infoID)
		{
			// Filled by each Insert's out parameter with the new record's id, which is used for
			// the auditing row and returned through infoID.
			long k = 0;
			if (module.EName.Equals("offer") || module.PEName.Equals("offer"))
			{
				Supply sb = new Supply();
				SupplyInfo si = new SupplyInfo();
				si.UserID = userId;
				// When no category is posted, SortID keeps the model's default value.
				if (XYRequest.GetFormString("hidTypeId") != "")
				{
					si.SortID = Convert.ToInt64(XYRequest.GetFormString("hidTypeId"));
				}
				si.Title = Utils.RemoveHTMLForEditor(XYRequest.GetFormString("infotitle"));
				si.InfoContent = Utils.RemoveHTMLForEditor(XYRequest.GetFormString("dralevia"));
				// items defaults to 1 when it is missing from the form.
				si.InfoType = XYRequest.GetFormInt("items", 1);
                // When DateType is true, validity is counted in days from now taken from rad, e.g.
                // rad "30" gives an EndTime 30 days ahead and a UseFulDate of 30, and an empty rad
                // leaves both at their defaults. Otherwise the explicit EndDate is parsed and
                // UseFulDate is 0.
                if (config.DateType)
                {
                    if (XYRequest.GetFormString("rad") != "")
                    {
                        si.EndTime = Convert.ToDateTime(DateTime.Now.AddDays(Convert.ToInt32(XYRequest.GetFormString("rad"))));
                        si.UseFulDate = Convert.ToInt32(XYRequest.GetFormString("rad"));
                    }
                }
                else
                {
                    si.UseFulDate = 0;
                    si.EndTime = Convert.ToDateTime(XYRequest.GetFormString("EndDate"));//结束时间【自定义】                
                }
				si.FieldID = 0;
				si.Price = MyConvert.GetDecimal(XYRequest.GetFormString("txtsprice"));
				si.Unit = Utils.RemoveHTMLForEditor(XYRequest.GetFormString("txtsunit"));
				// GetFormInt falls back to 0 when the field is missing.
				si.LeastNum = Convert.ToInt32(XYRequest.GetFormInt("txtssmallnum", 0));
				si.CountNum = Convert.ToInt32(XYRequest.GetFormInt("txtscountnum", 0));

                // Only the exact value "1" marks the listing as paid; an empty or any other value
                // gives false.
                if (XYRequest.GetFormString("rbIsPayMent") != "")
                {
                    if (XYRequest.GetFormString("rbIsPayMent") == "1")
                    {
                        si.IsPayMent = true;
                    }
                    else
                    {
                        si.IsPayMent = false;
                    }
                }
                else
                {
                    si.IsPayMent = false;
                }

				// Insert's return value selects the outcome: a value of 0 or more is success, -1
				// is a duplicate name, and anything else is a general failure.
				int result = sb.Insert(si, out k);
				if (result >= 0)
				{
					// When enabled, an auditing row is written that links this table name to the
					// new id, with A_IsAudited set to true.
					if (webInfo.InsertInfoAuditingType)
					{
						AuditingInfo ai = new AuditingInfo();
						Business.Auditing auditing = new DRALEVIA.Business.Auditing();
						ai.DescTabName = "i_Supply";
						ai.DescTabID = k;
						ai.A_IsAudited = true;
						result = auditing.Insert(ai);
					}
					//用户选择需要虚拟货币时,发布信息增加虚拟货币
                    if (webInfo.IssueInfoAddWebMoney > new decimal(0))
					{
						UserFictitiouCount uc = new UserFictitiouCount();
                        uc.UpdateUserFictitiouCount(userId, webInfo.IssueInfoAddWebMoney);
					}
					infoID = k;
					message += "信息发布成功,您的信息已提交审核";
				}
				else if (result == -1)
				{
					message += "信息发布失败，存在重名信息,请您重新发布";
				}
				else
				{
					message += "信息发布失败,请您重新发布信息";
				}
			}
			else if (module.EName.Equals("machining") || module.PEName.Equals("machining"))
			{
				DemandInfo di = new DemandInfo();
				Demand demand = new Demand();
				di.UserID = userId;
				if (XYRequest.GetFormString("hidTypeId") != "")
				{
					di.SortID = Convert.ToInt64(XYRequest.GetFormString("hidTypeId"));
				}
				di.Title = Utils.RemoveHTMLForEditor(XYRequest.GetFormString("infotitle"));
				di.InfoContent = Utils.RemoveHTMLForEditor(XYRequest.GetFormString("dralevia"));
				di.InfoType = XYRequest.GetFormInt("items", 1);
                if (config.DateType)
                {
                    if (XYRequest.GetFormString("rad") != "")
                    {
                        di.EndTime = Convert.ToDateTime(DateTime.Now.AddDays(Convert.ToInt32(XYRequest.GetFormString("rad"))));
                        di.UseFulDate = Convert.ToInt32(XYRequest.GetFormString("rad"));
                    }
                }
                else
                {
                    di.EndTime = Convert.ToDateTime(XYRequest.GetFormString("EndDate"));
                    di.UseFulDate = 0;
                }
				di.FieldID = 0;
				di.Price = MyConvert.GetDecimal(XYRequest.GetFormString("txtcprice"));
				di.Unit = Utils.RemoveHTMLForEditor(XYRequest.GetFormString("txtcunit"));
				di.LeastNum = MyConvert.GetInt32(XYRequest.GetFormString("txtcsmallnum"));
				di.CountNum = MyConvert.GetInt32(XYRequest.GetFormString("txtccountnum"));
				int result = demand.Insert(di, out k);
				if (result >= 0)
				{
					if (webInfo.InsertInfoAuditingType)
					{
						AuditingInfo ai = new AuditingInfo();
						Business.Auditing auditing = new DRALEVIA.Business.Auditing();
						ai.DescTabName = "i_Demand";
						ai.DescTabID = k;
						ai.A_IsAudited = true;
						result = auditing.Insert(ai);
					}
					//用户选择需要虚拟货币时,发布信息增加虚拟货币
                    if (webInfo.IssueInfoAddWebMoney > new decimal(0))
					{
						UserFictitiouCount uc = new UserFictitiouCount();
                        uc.UpdateUserFictitiouCount(userId, webInfo.IssueInfoAddWebMoney);
					}
					infoID = k;
					message += "信息发布成功,您的信息已提交审核";
				}
				else if (result == -1)
				{
					message += "信息发布失败，存在重名信息,请您重新发布";
				}
				else
				{
					message += "信息发布失败,请您重新发布信息";
				}
			}
			else if (module.EName.Equals("investment") || module.PEName.Equals("investment"))
			{
				DRALEVIA.Model.InviteBusinessmanInfo ib = new DRALEVIA.Model.InviteBusinessmanInfo();
				DRALEVIA.Business.InviteBusinessmanInfo invite = new DRALEVIA.Business.InviteBusinessmanInfo();
				if (XYRequest.GetFormString("hidTypeId") != "")
				{
					ib.SortID = Convert.ToInt64(XYRequest.GetFormString("hidTypeId"));
				}
				// The area comes from city if that is posted, then from ckarea, and is "" when
				// neither is.
				if (XYRequest.GetFormString("city") != "")
				{
					ib.A_Area = XYRequest.GetFormString("city");
				}
				else if (XYRequest.GetFormString("ckarea") != "")
				{
					ib.A_Area = XYRequest.GetFormString("ckarea");
				}
				else
				{
					ib.A_Area = "";
				}
				ib.QuondamProduct = Utils.RemoveHTMLForEditor(XYRequest.GetFormString("txtbrand"));//原有品牌      
				ib.Demand = Utils.RemoveHTMLForEditor(XYRequest.GetFormString("txtdemand"));//需求
				ib.Support = Utils.RemoveHTMLForEditor(XYRequest.GetFormString("txtsupport"));//支持
				ib.URL = XYRequest.GetFormString("pageurl");//联系网址
				ib.InfoContent = Utils.RemoveHTMLForEditor(XYRequest.GetFormString("dralevia"));
				ib.InfoType = XYRequest.GetFormInt("items", 1);
                if (config.DateType)
                {
                    if (XYRequest.GetFormString("rad") != "")
                    {
                        ib.EndTime = Convert.ToDateTime(DateTime.Now.AddDays(Convert.ToInt32(XYRequest.GetFormString("rad"))));
                        ib.UseFulDate = Convert.ToInt32(XYRequest.GetFormString("rad"));
                    }
                }
                else
                {
                    ib.EndTime = Convert.ToDateTime(XYRequest.GetFormString("EndDate"));
                    ib.UseFulDate = 0;
                }
				ib.FieldID = 0;
				ib.Title = XYRequest.GetFormString("infotitle"); ;
				ib.UserID = userId;
				int result = invite.Insert(ib, out k);
				if (result >= 0)
				{
					if (webInfo.InsertInfoAuditingType)
					{
						AuditingInfo ai = new AuditingInfo();
						Business.Auditing auditing = new DRALEVIA.Business.Auditing();
						ai.DescTabName = "i_InviteBusinessmaninfo";
						ai.DescTabID = k;
						ai.A_IsAudited = true;
						result = auditing.Insert(ai);
					}
					//用户选择需要虚拟货币时,发布信息增加虚拟货币
                    if (webInfo.IssueInfoAddWebMoney > new decimal(0))
					{
						UserFictitiouCount uc = new UserFictitiouCount();
                        // Credits userinfo.userid, which is the same value OnLoad passes in as
                        // userId.
                        uc.UpdateUserFictitiouCount(userinfo.userid, webInfo.IssueInfoAddWebMoney);
					}
					infoID = k;
					message += "信息发布成功,您的信息已提交审核";
				}
				else if (result == -1)
				{
					message += "信息发布失败，存在重名信息,请您重新发布";
				}
				else
				{
					message += "信息发布失败,请您重新发布信息";
				}
			}
			else if (module.EName.Equals("service") || module.PEName.Equals("service"))
			{
				ServiecInfo si = new ServiecInfo();
				if (XYRequest.GetFormString("hidTypeId") != "")
				{
					si.SortID = Convert.ToInt64(XYRequest.GetFormString("hidTypeId"));
				}
				si.InfoContent = Utils.RemoveHTMLForEditor(XYRequest.GetFormString("dralevia"));
				si.Title = Utils.RemoveHTMLForEditor(XYRequest.GetFormString("infotitle"));
				si.UserID = userId;
				// The service branch sets UseFulDate from rad before the date block, and
				// custom-date mode then resets it to 0.
				if (XYRequest.GetFormString("rad") != "")
				{
					si.UseFulDate = Convert.ToInt32(XYRequest.GetFormString("rad"));
				}
				si.InfoType = XYRequest.GetFormInt("items", 1);
                if (config.DateType)
                {
                    if (XYRequest.GetFormString("rad") != "")
                    {
                        si.EndTime = Convert.ToDateTime(DateTime.Now.AddDays(Convert.ToInt32(XYRequest.GetFormString("rad"))));
                        si.UseFulDate = Convert.ToInt32(XYRequest.GetFormString("rad"));
                    }
                }
                else
                {
                    si.EndTime = Convert.ToDateTime(XYRequest.GetFormString("EndDate"));
                    si.UseFulDate = 0;
                }
				si.FieldID = 0;
				// The business class is named ServiceInfo, while its model type at the top of this
				// branch is ServiecInfo.
				DRALEVIA.Business.ServiceInfo service = new DRALEVIA.Business.ServiceInfo();
				int result = service.Insert(si, out k);
				if (result >= 0)
				{
					if (webInfo.InsertInfoAuditingType)
					{
						AuditingInfo ai = new AuditingInfo();
						Business.Auditing auditing = new DRALEVIA.Business.Auditing();
						ai.DescTabName = "i_ServiceInfo";
						ai.DescTabID = k;
						ai.A_IsAudited = true;
						result = auditing.Insert(ai);
					}
					//用户选择需要虚拟货币时,发布信息增加虚拟货币
                    if (webInfo.IssueInfoAddWebMoney > new decimal(0))
					{
						UserFictitiouCount uc = new UserFictitiouCount();
                        uc.UpdateUserFictitiouCount(userId, webInfo.IssueInfoAddWebMoney);
					}
					infoID = k;
					message += "信息发布成功,您的信息已提交审核";
				}
				else if (result == -1)
				{
					message += "信息发布失败，存在重名信息,请您重新发布";
				}
				else
				{
					message += "信息发布失败,请您重新发布信息";
				}
			}
		}
	}
}
