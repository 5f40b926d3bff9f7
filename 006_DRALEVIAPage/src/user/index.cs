/*
 * Builds the user center home page; on a post, OnLoad does nothing beyond the base call. On a GET
 * it first builds the module menu and the per-module count summary. If sendcode=true, it then
 * resends the activation mail and returns. Otherwise it fills audit advice, membership days,
 * unread message counts, balances and the grade start date. StatInfo must run before suminfo is
 * summed, because StatInfo fills the per-category counters through AddCount and sets barndcount.
 */
using System;
using System.Text;
using System.Data;
using DRALEVIA.Configuration;
using DRALEVIA.Core;
using DRALEVIA.Business;
using DRALEVIA.Model;
using DRALEVIA.Template;

namespace DRALEVIA.Page.user
{
    public class index : UserBasePage
    {
        /// <summary>
        /// days is written by GetUserGradeState and blanked when the grade has expired; starttime
        /// is the grade's U_BeginTime as a short date.
        /// </summary>
        public string days = "";
        public string starttime = "";
        public string newtime = "";
        public string WI_WebMoney = "";
        public string WI_UserHortation = "";
        public string WI_LoginHortation = "";
        public string WI_RefurbishInfo = "";
        /// <summary>
        /// dummymoney and cash hold formatted left balances from C_LeftMoney and UGR_LeftMoney;
        /// each stays empty when its account table has no row.
        /// </summary>
        public string dummymoney = "";
        public string cash = "";
        public string WI_AddInfo = "";
        public int sumcount;
        /// <summary>
        /// supplycount, buycount, buinesscount and servicecount add up the counts of modules whose
        /// flag is offer, machining, investment or service; suminfo adds these four and barndcount.
        /// </summary>
        public int supplycount;
        public int buycount;
        public int buinesscount;
        public int barndcount;
        public int suminfo;
        public int servicecount;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!XYRequest.IsPost())
            {
                string strSendCode = XYRequest.GetQueryString("sendcode");
                pageinfo.OnLoadEvents = "indexforminfo();";
                DRALEVIA.Business.UserInfo user = new DRALEVIA.Business.UserInfo();
                InitInfoMenu();
                StatInfo();
                if (userinfo != null)
                {
                    userinfo.linkmannum = UserGradePopedom.SeeContactsNum(userinfo.gradeid);
                }
                UserReg reg = new UserReg();
                UserRegInfo userRegInfo = reg.GetItem(userinfo.userid);
                // The resend outcome goes into MsgboxText with PageError set to 1. A meta refresh
                // returns the browser to this page after 3 seconds, and the early return skips the
                // remaining profile data.
                if (strSendCode == "true")
                {
                    bool result = ReSendActivationCode(userinfo.userid, userRegInfo);
                    if (result)
                    {
                        pageinfo.MsgboxText = " 激活码发送成功！请查收！";
                    }
                    else
                    {
                        pageinfo.MsgboxText = " 激活码发送失败！请检查邮箱是否有误！";
                    }
                    pageinfo.PageError = 1;
                    pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"3; url=" + config.WebURL + "user/index." + config.Suffix + "\"> ";
                    pageinfo.MsgboxURL = "" + config.WebURL + "user/index." + config.Suffix + "";
                    return;
                }

                Auditing auditing = new Auditing();
                AuditingInfo auditingInfo = auditing.GetItem(userinfo.userid.ToString(), "u_User");
                // When there is no auditing record for this user under u_User, a default advice
                // text and an unaudited reason are shown instead.
                if (auditingInfo != null)
                {
                    userinfo.advice = auditingInfo.A_Advice;
                    userinfo.reason = auditingInfo.A_Reason;
                }
                else
                {
                    userinfo.advice = "如果企业资料未完善,请完善企业资料。";
                    userinfo.reason = "您的帐号还未被审核。";
                }

                // GetUserGradeState fills days as an out value; an Expired state clears it so no
                // figure is shown.
                UserGradeState gradeState = reg.GetUserGradeState(userRegInfo, false, out days);
                if (gradeState == UserGradeState.Expired)
                {
                    days = "";
                }
                if (userinfo.gradebigimgurl.Equals(""))
                {
                    userinfo.gradebigimgurl = SYS_NOIMAGE_PATH;
                }
                // suminfo uses the counters that StatInfo set earlier in this method.
                suminfo = supplycount + buycount + buinesscount + barndcount + servicecount;
                // messagecount counts received messages with M_HasReply=0 for this user;
                // noseesysmsgcount narrows that to messages whose sender U_ID is -1 or -2.
                userinfo.messagecount = DRALEVIA.Business.Utils.GetTotalRecotd("XYV_RecverManage", "M_ID", " M_HasReply=0 and  UR_ID=" + userinfo.userid.ToString());
                userinfo.noseesysmsgcount = DRALEVIA.Business.Utils.GetTotalRecotd("XYV_RecverManage", "M_ID", " (U_ID=-1 or U_ID=-2) and  UR_ID=" + userinfo.userid.ToString() + " and M_HasReply=0");
                UserAccount userAccount = new UserAccount();
                DataTable personalAccountInfo = userAccount.GetDataTable(userinfo.userid);
                if (personalAccountInfo.Rows.Count > 0)
                {
                    cash = DRALEVIA.Core.Utils.GetMoney(personalAccountInfo.Rows[0]["UGR_LeftMoney"].ToString());
                }
                UserFictitiouCount userFictitiouCount = new UserFictitiouCount();
                DataTable roundCashInfo = userFictitiouCount.GetDataTable(userinfo.userid);
                if (roundCashInfo.Rows.Count > 0)
                {
                    dummymoney = DRALEVIA.Core.Utils.GetMoney(roundCashInfo.Rows[0]["C_LeftMoney"].ToString());
                }
                UserGradeRelation ugr = new UserGradeRelation();
                UserGradeRelationInfo userGradeRelationInfo = ugr.GetItem(userinfo.userid);
                if (userGradeRelationInfo != null)
                {
                    starttime = userGradeRelationInfo.U_BeginTime.ToShortDateString();
                }
            }
        }

        /// <summary>
        /// The activation code is the keyed MD5 of the user name concatenated with the keyed MD5 of
        /// the email, both using the configured Md5value. It is stored with AddActivation before
        /// the mail is sent, and the method returns only the result of SendMail.
        /// </summary>
        private bool ReSendActivationCode(long userId, UserRegInfo userRegInfo)
        {
            WebInfo webInfo = WebInfo.Instance;
            string activationCode = SecurityUtil.MD5(userRegInfo.U_Name,
              DRALEVIA.Configuration.Security.Instance.Md5value)
              + SecurityUtil.MD5(userRegInfo.U_Email, DRALEVIA.Configuration.Security.Instance.Md5value);
            bool result = false;
            UserReg reg = new UserReg();
            reg.AddActivation(activationCode, userId);
            string EmailAddress = userRegInfo.U_Email;
            string Subject = webInfo.WebName + "--验证码！";
            StringBuilder Content = new StringBuilder();
            // newStrs and oldStrs are passed as parallel arrays: the placeholder at index i in
            // oldStrs pairs with the value at index i in newStrs, so both arrays must keep the
            // same order and length.
            string[] newStrs = new string[] { activationCode,
                                          userRegInfo.U_Name,
                                          webInfo.WebName,
                                          webInfo.WebDomain,
                                          webInfo.WebSuffix };
            string[] oldStrs = new string[] { "{$code$}", "{$username$}", "{$WI_Name$}", "{$WI_DomanName$}", "{$WI_Suffix$}" };
            result = DRALEVIA.Business.Utils.SendMail(EmailAddress, Subject, TemplateEmail.GetContent(newStrs, oldStrs, "/templateEmail/Register.htm"));
            return result;
        }

        /// <summary>
        /// Writes one link per enabled module into UserCenterModule, each pointing to dis_post_step
        /// with that module's EName, joined with no separator.
        /// </summary>
        private void InitInfoMenu()
        {
            StringBuilder sb = new StringBuilder("");
            foreach (ModuleInfo item in moduleConfig.ModuleItems)
            {
                if (item.State)
                {
                    string moduleFlag = item.EName;
                    if (!item.PEName.Equals(""))
                    {
                        moduleFlag = item.PEName;
                    }
                    sb.Append("<a href='");
                    sb.Append("dis_post_step." + webInfo.WebSuffix + "?ename=" + item.EName + "");
                    sb.Append("'>");
                    sb.Append(item.CName);
                    sb.Append("</a>");
                }
            }
            pageinfo.UserCenterModule = sb.ToString();
        }

        /// <summary>
        /// For each enabled module, the flag is PEName when set, otherwise EName. The flag chooses
        /// the manage page in GetManageLinks and the counter in AddCount, while GetNum counts rows
        /// by EName. For example, an enabled top-level module with EName offer and 5 rows yields
        /// its CName followed by &lt;em&gt;&lt;a
        /// href='supplylist.suffix?ename=offer'&gt;5&lt;/a&gt;&lt;/em&gt;, the unit and a
        /// semicolon. A brand entry linking to brandlist is appended last.
        /// </summary>
        private void StatInfo()
        {
            StringBuilder sb = new StringBuilder("");
            string moduleFlag = "";
            foreach (ModuleInfo item in moduleConfig.ModuleItems)
            {
                if (item.State)
                {
                    moduleFlag = item.EName;
                    if (!item.PEName.Equals(""))
                    {
                        moduleFlag = item.PEName;
                    }
                    sb.Append(item.CName);
                    sb.Append("<em>");
                    sb.Append("<a href='");
                    sb.Append(GetManageLinks(moduleFlag, item.EName)).Append("'>");
                    int num = GetNum(item.PEName, item.EName);
                    AddCount(moduleFlag, num);
                    sb.Append(num);
                    sb.Append("</a></em>条;");
                }
            }
            sb.Append("品牌<em><a href='brandlist.");
            sb.Append(webInfo.WebSuffix);
            sb.Append("'>");
            barndcount = DRALEVIA.Business.Utils.GetTotalRecotd("XYV_Barnd", "B_ID",
                " U_ID=" + userinfo.userid);
            sb.Append(barndcount);
            sb.Append("</a></em>条");
            pageinfo.StatInfo = sb.ToString();
        }

        /// <summary>
        /// Any flag other than these four still appears in the summary text but adds to no counter,
        /// so it is left out of suminfo.
        /// </summary>
        private void AddCount(string moduleFlag, int num)
        {
            if (moduleFlag.Equals("offer")) supplycount += num;
            else if (moduleFlag.Equals("machining")) buycount += num;
            else if (moduleFlag.Equals("investment")) buinesscount += num;
            else if (moduleFlag.Equals("service")) servicecount += num;
        }

        /// <summary>
        /// Maps a top-level flag to its list page, passing the module's own EName as ename; any
        /// other flag yields an empty href.
        /// </summary>
        private string GetManageLinks(string parentModuleName, string ename)
        {
            if (parentModuleName.Equals("offer"))
            {
                return "supplylist." + webInfo.WebSuffix + "?ename=" + ename;
            }
            else if (parentModuleName.Equals("machining"))
            {
                return "buylist." + webInfo.WebSuffix + "?ename=" + ename;
            }
            else if (parentModuleName.Equals("investment"))
            {
                return "businesslist." + webInfo.WebSuffix + "?ename=" + ename;
            }
            else if (parentModuleName.Equals("service"))
            {
                return "surrogatelist." + webInfo.WebSuffix + "?ename=" + ename;
            }
            return "";
        }

        /// <summary>
        /// The first four branches handle a top-level module whose EName is itself one of the four
        /// types; the other four handle a child module by its parent's type. Both query the parent
        /// type's view filtered by ModuleName equal to ename. For example, pename offer with ename
        /// offer2 counts XYV_Supply rows where ModuleName='offer2'. Any other combination returns
        /// 0.
        /// </summary>
        private int GetNum(string pename, string ename)
        {
            if (ename.Equals("offer") && pename.Equals(""))
            {
                return DRALEVIA.Business.Utils.GetTotalRecotd("XYV_Supply", "SD_ID",
                 " U_ID=" + userinfo.userid + " and ModuleName='" + ename + "' ");
            }
            else if (ename.Equals("machining") && pename.Equals(""))
            {
                return DRALEVIA.Business.Utils.GetTotalRecotd("XYV_Demand", "SD_ID",
                 " U_ID=" + userinfo.userid + " and ModuleName='" + ename + "' ");
            }
            else if (ename.Equals("investment") && pename.Equals(""))
            {
                return DRALEVIA.Business.Utils.GetTotalRecotd("XYV_InviteBusinessmanInfo", "IBI_ID",
                 " U_ID=" + userinfo.userid + " and ModuleName='" + ename + "' ");
            }
            else if (ename.Equals("service") && pename.Equals(""))
            {
                return DRALEVIA.Business.Utils.GetTotalRecotd("XYV_ServiceInfo", "S_ID",
                 " U_ID=" + userinfo.userid + " and ModuleName='" + ename + "' ");
            }
            if (pename.Equals("offer"))
            {
                return DRALEVIA.Business.Utils.GetTotalRecotd("XYV_Supply", "SD_ID",
                 " U_ID=" + userinfo.userid + " and ModuleName='" + ename + "' ");
            }
            else if (pename.Equals("machining"))
            {
                return DRALEVIA.Business.Utils.GetTotalRecotd("XYV_Demand", "SD_ID",
                 " U_ID=" + userinfo.userid + " and ModuleName='" + ename + "' ");
            }
            else if (pename.Equals("investment"))
            {
                return DRALEVIA.Business.Utils.GetTotalRecotd("XYV_InviteBusinessmanInfo", "IBI_ID",
                 " U_ID=" + userinfo.userid + " and ModuleName='" + ename + "' ");
            }
            else if (pename.Equals("service"))
            {
                return DRALEVIA.Business.Utils.GetTotalRecotd("XYV_ServiceInfo", "S_ID",
                 " U_ID=" + userinfo.userid + " and ModuleName='" + ename + "' ");
            }
            return 0;
        }
    }
}
