/*
 * Fills the personal control panel on a non-post request. It collects counts of unreplied messages
 * and resumes, reward amounts from site configuration, the registration time, the cash balance and
 * the virtual currency balance. The results go into public fields for the page markup to read. On
 * a post nothing is loaded, so every field keeps its default.
 */
using System;
using System.Data;
using System.Web;

using DRALEVIA.Business;
using DRALEVIA.Core;
using DRALEVIA.Model;

namespace DRALEVIA.Page.person
{
    public partial class index : PersonBasePage
    {
        public string WI_WebMoney = "";
        public string WI_UserHortation = "";
        public string WI_LoginHortation = "";
        public string WI_RefurbishInfo = "";
        public string WI_AddInfo = "";
        public string u_flag = "";
        /// <summary>
        /// Unlike the string fields around it, this one has no initializer, so it stays null on a
        /// post.
        /// </summary>
        public string starttime;
        public string ui_name = "";
        public string dummymoney = "";
        public string cash = "";
        public string imgurl = "";
        public string kurl = "";
        public string bbs = "";
        /// <summary>
        /// These counts stay 0 when the request is a post.
        /// </summary>
        public int messagecount;
        public int resumecounts;
        public int resumecount;
        /// <summary>
        /// 页面初始化事件
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            //基类OnLoad
            base.OnLoad(e);
            pageinfo.PageTitle = "控制面板";


            #region 
            if (!XYRequest.IsPost())
            {
                imgurl = userinfo.imgurl;
                //短消息数量
                messagecount = Function.GetRows("XYV_RecverManage", "M_ID", " where M_HasReply=0 and  UR_ID=" + userinfo.userid);
                resumecounts = Function.GetRows("u_JobResume", "ER_ID", "  where U_ID=" + userinfo.userid);
                // A subset of resumecounts: the same user's resumes limited to RE_Estate=4.
                resumecount = Function.GetRows("u_JobResume", "ER_ID", "  where RE_Estate=4 and U_ID=" + userinfo.userid);
                //网站配置文件
                WI_WebMoney = DRALEVIA.Configuration.WebInfo.Instance.WebMoneyName;
                WI_UserHortation = DRALEVIA.Configuration.WebInfo.Instance.UserDefaultWebMoney.ToString();
                WI_LoginHortation = DRALEVIA.Configuration.WebInfo.Instance.LoginAddWebMoney.ToString();
                WI_RefurbishInfo = DRALEVIA.Configuration.WebInfo.Instance.RefreshInfoAddWebMoney.ToString();
                WI_AddInfo = DRALEVIA.Configuration.WebInfo.Instance.IssueInfoAddWebMoney.ToString();
                starttime = userinfo.regdate.ToString();

                //用户账户信息
                UserAccount objUserAccount = new UserAccount();
                DataTable dtUserAccount = objUserAccount.GetDataTable(userinfo.userid);

                // Only the first account row is read; with no row, cash stays an empty string.
                if (dtUserAccount.Rows.Count > 0)
                {
                    cash = Utils.GetMoney(dtUserAccount.Rows[0]["UGR_LeftMoney"].ToString());
                }

                UserFictitiouCountInfo userFictitiouCountInfo = (new UserFictitiouCount()).GetItem(userinfo.userid);
                // With no virtual-count record for the user, dummymoney stays an empty string.
                if (userFictitiouCountInfo != null)
                {
                    dummymoney = userFictitiouCountInfo.C_LeftMoney.ToString();
                }
            }
            #endregion
        }
    }
}
