/*
 * Shows the details of a message the logged-in member sent. On a first request, not a postback, it
 * loads the message named by the M_ID query value. Only if that message belongs to the current
 * user does it copy the message's fields into public strings that the page reads. In every other
 * case those strings stay empty.
 */
using System;
using DRALEVIA.Business;
using DRALEVIA.Core;
using DRALEVIA.Model;
namespace DRALEVIA.Page.person
{
    public partial class sendmessageinfo : PersonBasePage
    {
        /// <summary>
        /// Each display field defaults to "", so anything messageinfo does not set renders blank
        /// rather than null.
        /// </summary>
        public string HasReply="";
        public string content = "";
        public string messagetime = "";
        public string ui_name = "";
		public string companyname = "";
		public string linkman = "";
		public string linkphone = "";
		public string linkfax = "";
		public string mobile = "";
		public string Email = "";
		public string province = "";
		public string address = "";
		public string title = "";
		public string sex = "";
        /// <summary>
        /// Starts as an empty MessageInfo and is replaced by the lookup result, which can be null
        /// when no message has that id.
        /// </summary>
        protected MessageInfo em = new MessageInfo();
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = "我发出留言的详细信息";
            pageinfo.OnLoadEvents = "";
            // Loading happens only on a GET; a postback leaves every field at "".
            if (!XYRequest.IsPost())
            {
                messageinfo();
            }
        }
        void messageinfo()
        {
            // An empty M_ID skips the lookup entirely, while a non-numeric value makes
            // Convert.ToInt64 throw a FormatException.
            if (XYRequest.GetQueryString("M_ID").ToString() != "")
            {
                em = new Message().GetItem(Convert.ToInt64(XYRequest.GetQueryString("M_ID").ToString()));
                // A message owned by another user is treated the same as a missing one, leaving
                // all fields blank.
                if (em != null && em.U_ID == userinfo.userid)
                {
                    // The flag's string form is lowercased and parsed, so "True" becomes true and
                    // selects the viewed label.
                    if (Convert.ToBoolean(em.M_HasReply.ToString().ToLower()))
                    {
                        HasReply = "已查看";
                    }
                    else
                    {
                        HasReply = "未查看";
                    }
                    content = em.M_Content.ToString();
                    messagetime = em.M_AddTime.ToShortDateString();
                    companyname = em.M_CompanyName.ToString();
                    linkman = em.M_UserName.ToString();
                    // The optional contact fields are copied only when non-empty; otherwise they
                    // keep their "" default.
                    if (em.M_PHMa.ToString() != "") {
                        linkphone = em.M_PHMa.ToString();
                    }
                    if (em.M_FHM.ToString() != "")
                    {
                        linkfax = em.M_FHM.ToString();
                    }
                    if (em.M_Moblie.ToString() != "")
                    {
                        mobile = em.M_Moblie.ToString();
                    }
                    if (em.M_Email.ToString() != "")
                    {
                        Email = em.M_Email.ToString();
                    }
                    if (em.M_Adress.ToString() != "")
                    {
                        address = em.M_Adress.ToString();
                    }
                    if (em.M_Title.ToString() != "")
                    {
                        title = em.M_Title.ToString();
                    }
                    // Only a string value of "true", in any case, picks the male honorific; every
                    // other value picks the female one.
                    if (em.M_Sex.ToString().ToLower() == "true")
                    {
                        sex = "先生";
                    }
                    else
                    {
                        sex = "女士";
                    }
                }
            }
        }
    }
}
