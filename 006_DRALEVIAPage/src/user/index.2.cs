/*
 * Builds the user-centre home page on a first request; a post does nothing beyond base.OnLoad. The
 * page builds the module menu, sets the contact-view quota from the user's grade and loads the
 * registration record. If sendcode=true, it resends the activation email, sets a result message
 * with a 3-second refresh and stops. Otherwise it fills the audit reason for unaudited accounts,
 * the grade days left, the grade image, the unread-message count, the cash and virtual balances
 * and the grade start date into userinfo and public fields. GetStatData gives one row per enabled
 * module, using GetNum for the count and GetManageLinks for the management link.
 */
using System;
using System.Data;
using System.Text;
using DRALEVIA.Business;
using DRALEVIA.Configuration;
using DRALEVIA.Core;
using DRALEVIA.Model;
using DRALEVIA.Template;
using UserInfo = DRALEVIA.Business.UserInfo;
using UserRegInfo = DRALEVIA.Model.UserRegInfo;

namespace DRALEVIA.Page.user
{
    /// <summary>
    ///  用户管理中心首页
    /// </summary>
    /// 
    public class index : UserBasePage
    {
        /// <summary>
        /// Per-type counters; suminfo holds their sum.
        /// </summary>
        public int sumcount;
        public int supplycount;
        public int buycount;
        public int buinesscount;
        public int barndcount;
        public int suminfo;
        public int servicecount;
        
        /// <summary>
        /// days receives the grade time left as text from GetUserGradeState and is cleared for an
        /// unlimited grade.
        /// </summary>
        public string days = "";
        public string starttime = "";
        public string newtime = "";
        /// <summary>
        /// Formatted balances; they stay empty when no account row or virtual-balance record
        /// exists.
        /// </summary>
        public string dummymoney = "";
        public string cash = "";
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!Core.XYRequest.IsPost())
            {
                // A query string of sendcode=true starts the activation-code resend.
                string resend = Core.XYRequest.GetQueryString("sendcode");
                pageinfo.OnLoadEvents = "indexforminfo();";
                var ui=new UserInfo();

                // The menu is built first, so UserCenterModule is set even when the resend branch
                // returns early.
                InitInfoMenu();

                if (userinfo != null)
                {
                    userinfo.linkmannum = UserGradePopedom.SeeContactsNum(userinfo.gradeid);
                }
                //重发邮件激活码
                UserReg li = new UserReg();
                // The registration record is loaded before the resend branch because the resend
                // needs its LoginName and Email.
                UserRegInfo eur = li.GetItem(userinfo.userid);
                if (resend == "true")
                {
                    bool issended = ReSendActivationCode(userinfo.userid, eur);
                    if (issended)
                    {
                        pageinfo.MsgboxText = " 激活码发送成功！请查收！";
                    }
                    else
                    {
                        pageinfo.MsgboxText = " 激活码发送失败！请检查邮箱是否有误！";
                    }
                    pageinfo.PageError = 1;
                    // Both resend outcomes refresh back to user/index after 3 seconds.
                    pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"3; url=" + config.WebURL + "user/index." + config.Suffix + "\"> ";
                    pageinfo.MsgboxURL = "" + config.WebURL + "user/index." + config.Suffix + "";
                    return;
                }
                // For an unaudited account, the advice and reason come from the audit record for
                // table u_User and this user id; fixed default texts are used when no record
                // exists.
                if (!userinfo.isaudited)
                {
                    //查看评论理由
                    DRALEVIA.Business.Auditing b = new DRALEVIA.Business.Auditing();
                    AuditingInfo ai = b.GetItem(userinfo.userid.ToString(), "u_User");
                  
                    if (ai != null)
                    {
                        userinfo.advice = ai.A_Advice;
                        userinfo.reason = ai.A_Reason;
                    }
                    else
                    {
                        userinfo.advice = "如果企业资料未完善,请完善企业资料。";
                        userinfo.reason = "您的帐号还未被审核。";
                    }

                }
                //会员等级有效时间
                UserGradeState ugs = li.GetUserGradeState(eur, false, out days);
                // An unlimited grade shows no day count.
                if (ugs == UserGradeState.Unlimited)
                    days = "";

                 
                
                //等级图片
                if (userinfo.gradebigimgurl.Equals(""))
                {
                    // An empty grade image path is replaced with SYS_NOIMAGE_PATH.
                    userinfo.gradebigimgurl = SYS_NOIMAGE_PATH;
                }
                suminfo = supplycount + buycount + buinesscount + barndcount + servicecount;
                 //新建留言条数
                userinfo.noseesysmsgcount = DRALEVIA.Business.Utils.GetTotalRecotd("XYV_RecverManage",
                       "M_ID",
                       " (U_ID=-1 or U_ID=-2) and  UR_ID=" + userinfo.userid + " and M_HasReply=0");

                DataTable dt = new UserAccount().GetDataTable(userinfo.userid);
                // Only the first account row's UGR_LeftMoney is shown.
                if (dt.Rows.Count > 0)
                { 
                   cash = Core.Utils.GetMoney(dt.Rows[0]["UGR_LeftMoney"].ToString());
                }

                UserFictitiouCountInfo fic = new UserFictitiouCount().GetItem(userinfo.userid);
                if (fic != null)
                {
                    // The ".0" format gives one decimal place and no forced leading zero: 12.34
                    // becomes "12.3" and 0.5 becomes ".5".
                    dummymoney = fic.C_LeftMoney.ToString(".0");
                }

                //开始时间
                UserGradeRelationInfo ugi = new UserGradeRelation().GetItem(userinfo.userid);
                if (ugi != null)
                {
                    starttime = ugi.U_BeginTime.ToShortDateString();
                  
                }
           
            }
        }

        #region 方法
        /// <summary>
        /// The code is stored with AddActivation before the email goes out, so it stays stored even
        /// if sending fails.
        /// </summary>
        private bool ReSendActivationCode(long userId, UserRegInfo userRegInfo)
        {
            WebInfo webInfo = WebInfo.Instance;
            // The code is two MD5 strings joined together: one made from the login name and one
            // made from the email, each with Security.Instance.Md5value.
            string str = SecurityUtil.MD5(userRegInfo.LoginName, Security.Instance.Md5value) + SecurityUtil.MD5(userRegInfo.Email, Security.Instance.Md5value);

            bool rint = false;
            var reg = new UserReg();
            reg.AddActivation(str, userId);

           
            string emailadd = userRegInfo.Email;
            string emailsubject = webInfo.WebName + "--验证码！";
            StringBuilder emailbody = new StringBuilder();
            // These values pair by position with the placeholders in formitem, so {$code$} goes
            // with str, {$username$} with LoginName, and so on; both arrays must keep the same
            // order.
            string[] formstr = new[] { 
             str,
             userRegInfo.LoginName,
             webInfo.WebName,
             webInfo.WebDomain,
             webInfo.WebSuffix};
            string[] formitem = new string[] { 
             "{$code$}",
             "{$username$}",
             "{$WI_Name$}",
             "{$WI_DomanName$}",
             "{$WI_Suffix$}"
            };

            // Returns what SendMail reports for the Register.htm template email sent to the
            // registered address.
            rint = DRALEVIA.Business.Utils.SendMail(emailadd, emailsubject, TemplateEmail.GetContent(formstr, formitem, "/templateEmail/Register.htm"));
            return rint;
        }

        private void InitInfoMenu()
        {
            StringBuilder sb = new StringBuilder("");
            string tmp;
            // Only modules whose State is true get a menu link.
            foreach (ModuleInfo item in moduleConfig.ModuleItems)
            {
                if (item.State)
                {
                    tmp = item.EName;
                    if (!item.PEName.Equals(""))
                    {
                        tmp = item.PEName;
                    }
                    sb.Append("<a href='");
                    // Each link is "dis_post_step.<suffix>?ename=<EName>" and shows CName as its
                    // text.
                    sb.Append("dis_post_step.").Append(webInfo.WebSuffix).Append("?ename=").Append(item.EName);
                    sb.Append("'>");
                    sb.Append(item.CName);
                    sb.Append("</a>");
                }
            }
            pageinfo.UserCenterModule = sb.ToString();
        }

        /// <summary>
        /// Builds a table of enabled modules with the columns ModuleName, total and link; all three
        /// columns are untyped.
        /// </summary>
        protected DataTable GetStatData()
        {
            DataTable dtStat = new DataTable();
            dtStat.Columns.Add("ModuleName");
            dtStat.Columns.Add("total");
            dtStat.Columns.Add("link");
            DataRow dr = null;
            string tmp = "";
            foreach (ModuleInfo item in moduleConfig.ModuleItems)
            {
                if (item.State)
                {
                    tmp = item.EName;
                    dr = dtStat.NewRow();
                    dr["ModuleName"] = item.CName;
                    dr["total"] = GetNum(item.PEName, item.EName);
                    // tmp is the module's own EName, so only the names offer, machining,
                    // investment and service get a link; any other name gets an empty string.
                    dr["link"] = GetManageLinks(tmp, item.EName);
                    dtStat.Rows.Add(dr);
                }
            }
            return dtStat;
        }

        /// <summary>
        /// Maps a module name to its list page; for example, "offer" gives
        /// "supplylist.&lt;suffix&gt;?ename=offer".
        /// </summary>
        private string GetManageLinks(string parentModuleName, string ename)
        {
            if (parentModuleName.Equals("offer"))
            {
                return "supplylist." + webInfo.WebSuffix + "?ename=" + ename;
            }
            if (parentModuleName.Equals("machining"))
            {
                return "buylist." + webInfo.WebSuffix + "?ename=" + ename;
            }
            if (parentModuleName.Equals("investment"))
            {
                return "businesslist." + webInfo.WebSuffix + "?ename=" + ename;
            }
            if (parentModuleName.Equals("service"))
            {
                return "surrogatelist." + webInfo.WebSuffix + "?ename=" + ename;
            }
            return "";
        }

        /// <summary>
        /// A top-level module (empty PEName) picks its view by its own name, and a sub-module picks
        /// it by its parent name; the ModuleName filter always uses ename. For example, pename
        /// "offer" with ename "x" counts XYV_Supply rows where ModuleName='x'. Any other
        /// combination returns 0.
        /// </summary>
        private int GetNum(string pename, string ename)
        {
            if (ename.Equals("offer") && pename.Equals(""))
            {
                return DRALEVIA.Business.Utils.GetTotalRecotd("XYV_Supply", "SD_ID", " U_ID=" + userinfo.userid + " and ModuleName='" + ename + "' ");
            }
            if (ename.Equals("machining") && pename.Equals(""))
            {
                return DRALEVIA.Business.Utils.GetTotalRecotd("XYV_Demand", "SD_ID", " U_ID=" + userinfo.userid + " and ModuleName='" + ename + "' ");
            }
            if (ename.Equals("investment") && pename.Equals(""))
            {
                return DRALEVIA.Business.Utils.GetTotalRecotd("XYV_InviteBusinessmanInfo", "IBI_ID", " U_ID=" + userinfo.userid + " and ModuleName='" + ename + "' ");
            }
            if (ename.Equals("service") && pename.Equals(""))
            {
                return DRALEVIA.Business.Utils.GetTotalRecotd("XYV_ServiceInfo", "S_ID", " U_ID=" + userinfo.userid + " and ModuleName='" + ename + "' ");
            }
            if (pename.Equals("offer"))
            {
                return DRALEVIA.Business.Utils.GetTotalRecotd("XYV_Supply", "SD_ID", " U_ID=" + userinfo.userid + " and ModuleName='" + ename + "' ");
            }
            if (pename.Equals("machining"))
            {
                return DRALEVIA.Business.Utils.GetTotalRecotd("XYV_Demand", "SD_ID", " U_ID=" + userinfo.userid + " and ModuleName='" + ename + "' ");
            }
            if (pename.Equals("investment"))
            {
                return DRALEVIA.Business.Utils.GetTotalRecotd("XYV_InviteBusinessmanInfo", "IBI_ID", " U_ID=" + userinfo.userid + " and ModuleName='" + ename + "' ");
            }
            if (pename.Equals("service"))
            {
                return DRALEVIA.Business.Utils.GetTotalRecotd("XYV_ServiceInfo", "S_ID", " U_ID=" + userinfo.userid + " and ModuleName='" + ename + "' ");
            }
            return 0;
        }
        #endregion
    }

}
