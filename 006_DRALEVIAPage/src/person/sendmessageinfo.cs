/*
 * Shows the details of one message that the current member sent. On GET, messageinfo reads M_ID
 * from the query, loads that message, and copies its fields into the public strings the page
 * displays, but only when the message belongs to the logged-in user. Without an M_ID, or with a
 * missing or foreign record, every field keeps its empty default.
 */
using System;
using DRALEVIA.Business;
using DRALEVIA.Core;
using DRALEVIA.Model;

namespace DRALEVIA.Page.person
{
    /// <summary>
    /// 留言信息页面。
    /// </summary>
    public class sendmessageinfo : PersonBasePage
	{
        
        public string HasReply = "";
        public string content = "";
        public string messagetime = "";
        public string ui_name = "";
        public string companyname = "";
        public string linkman =""; 
        public string linkphone = "";
        public string linkfax = "";
        public string mobile = "";
        public string Email = "";//电子邮箱...
        public string province =  "";
        public string address = "";
        public string title = "";
        public string sex = "";
        /// <summary>
        /// Starts as an empty MessageInfo and is replaced by the result of GetItem, which may be
        /// null.
        /// </summary>
        protected MessageInfo em = new MessageInfo();
        /// <summary>
        /// 页面加载列表
        /// </summary>
        /// <param name="e">参数</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = "我发出留言的详细信息";
            pageinfo.OnLoadEvents = "";
            if (!DRALEVIA.Core.XYRequest.IsPost())
            {
                //--留言信息
                messageinfo();
            }
        }
        
        /// <summary>
        /// 获得我发出的留言信息
        /// </summary>
        private void messageinfo()
        {
            // Without M_ID no lookup is made and all display fields stay empty.
            if (DRALEVIA.Core.XYRequest.GetQueryString("M_ID").ToString() != "")
            {
                long M_ID = Convert.ToInt64(DRALEVIA.Core.XYRequest.GetQueryString("M_ID").ToString());
                DRALEVIA.Business.Message message = new DRALEVIA.Business.Message();
                em = message.GetItem(M_ID);
                // A missing record and a record owned by another user are handled the same way:
                // nothing is copied.
                if (em != null && em.U_ID == userinfo.userid)
                {
                    
                    // The reply flag picks one of the two status labels shown on the page.
                    bool hasread = em.M_HasReply;
                    if (Convert.ToBoolean(hasread.ToString().ToLower()))
                    {
                        HasReply = "已查看";
                    }
                    else
                    {
                        HasReply = "未查看";
                    }


                    content = em.M_Content.ToString();

                    // Only the date part is shown, in the current culture's short date format.
                    messagetime =em.M_AddTime.ToShortDateString();

                    companyname = em.M_CompanyName.ToString();
                    linkman = em.M_UserName.ToString();
                    // Optional contact fields are copied only when non-empty. An empty value
                    // leaves the default empty string in place.
                    if (em.M_PHMa.ToString() != ""){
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
                    if(em.M_Title.ToString() != ""){
                        title = em.M_Title.ToString();
                    }
                    // A true M_Sex gives the salutation 先生; any other value gives 女士.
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
