/*
 * Shows the details of one received join message, chosen by the ID in the query string, to either
 * party of that message. On a GET it loads the OnlineJoinInfo record. If the record is missing, or
 * the viewer is neither its UserID nor its InfoUserID, it sets a message box with a 2-second
 * redirect to joinlist and returns. Otherwise the text fields are passed through FiltrateKeyWord,
 * and the other party's user record supplies the contact fields. ismessage becomes 1 only when
 * UserGradePopedom.IsViewContact returns Allow.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DRALEVIA.Configuration;
using DRALEVIA.Template;
using DRALEVIA.Core;
using DRALEVIA.Business;
using DRALEVIA.Model;

namespace DRALEVIA.Page.user
{
    /// <summary>
    /// 我收到留言详细信息
    /// </summary>
    public class joinshow : UserBasePage
    {
        
        /// <summary>
        /// The public and protected string fields below are set for the template and start empty,
        /// so they stay "" when the page exits early.
        /// </summary>
        public string content="";
        
        public string addtime="";
        
        public string linman="";
        
        public string linkphone="";
        
        public string linkfax="";
        
        public string moblie="";
        
        public string address="";
        
        public string companyname="";
        
        public string sex="";
        
        public string title="";

        public string email = "";

        protected  string quondamproduct="";

        protected string areas="";

        /// <summary>
        /// Stays 0 unless the contact permission check for the current viewer returns Allow.
        /// </summary>
        public int ismessage;
        /// <summary>
        /// 页面装载时触发
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = "我收到留言详细信息";
            pageinfo.OnLoadEvents = "";
            if (!XYRequest.IsPost())
            {
                // The message id comes from the "ID" query value.
                long id = MyConvert.GetInt64(XYRequest.GetQueryString("ID"));
                OnlineJoinInfo joinInfo = new OnlineJoin().GetItem(id);
                if (joinInfo == null)
                {
                    pageinfo.PageError=1;
                    pageinfo.MsgboxText="<a href=\"" + config.WebURL+"user/joinlist."+config.Suffix+"\">您要查看的信息不存在！</a>";
                     pageinfo.Meta += "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "user/joinlist." + config.Suffix + "\"> ";
                    pageinfo.MsgboxURL = "" + config.WebURL + "user/joinlist." + config.Suffix + "";
                    return;
                }
                content = FiltrateKeyWord.LeachKeyWord(joinInfo.InfoContent);
                addtime = joinInfo.AddTime.ToString();
                title = FiltrateKeyWord.LeachKeyWord(joinInfo.Title);
                quondamproduct = FiltrateKeyWord.LeachKeyWord(joinInfo.QuondamProduct);
                areas = joinInfo.AreaNames;

                DRALEVIA.Model.UserInfo Componyinfo = null;
                
                // eid starts as AccessDeny, so ismessage stays 0 unless one of the two branches
                // below gets Allow.
                ContactsControlRetrunValue eid= ContactsControlRetrunValue.AccessDeny;
                // The viewer is the UserID side, so the contact details shown are those of
                // InfoUserID, checked with InfoCompanyView.
                if(joinInfo.UserID==userinfo.userid)
                {
                    Componyinfo = new DRALEVIA.Business.UserInfo().GetItem(joinInfo.InfoUserID);
                    eid = UserGradePopedom.IsViewContact(joinInfo.InfoUserID, userinfo.userid, ContactsControlItem.InfoCompanyView);

                    if (eid == ContactsControlRetrunValue.Allow)
                    {
                        ismessage = 1;
                    }
                }
                else if (joinInfo.InfoUserID == userinfo.userid)
                {
                    Componyinfo = new DRALEVIA.Business.UserInfo().GetItem(joinInfo.UserID);
                    eid = UserGradePopedom.IsViewContact(joinInfo.UserID, userinfo.userid, ContactsControlItem.UserCompanyView);

                    if (eid == ContactsControlRetrunValue.Allow)
                    {
                        ismessage = 1;
                    }

                    // Only this side's viewing marks the message as replied, and only the first
                    // time, while HasReply is still false.
                    if (!joinInfo.HasReply)
                    {
                        new OnlineJoin().UpdateReply(id);
                    }
                }
                else
                {
                    // The viewer is neither party to the message, so the page is refused and
                    // returns before any contact fields are read.
                    pageinfo.PageError=1;
                    pageinfo.MsgboxText="<a href=\"" + config.WebURL+"user/joinlist."+config.Suffix+"\">您没有权限查看该条信息！</a>";
                    pageinfo.Meta += "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "user/joinlist." + config.Suffix + "\"> ";
                    pageinfo.MsgboxURL = "" + config.WebURL + "user/joinlist." + config.Suffix + "";
                    return;
                }

                
                // Componyinfo is set here only because one of the two allowed branches above
                // assigned it; the refusal branch returns first.
                linman = Componyinfo.LinkMan;
                linkphone = Componyinfo.Telephone;
                linkfax = Componyinfo.Fax;
                moblie = Componyinfo.Mobile;
                address = Componyinfo.Address;
                companyname = Componyinfo.Name;
                // The email address comes from the user's registration data rather than from the
                // company fields above.
                email = Componyinfo.RegInfo.Email;

            }
        }
    }
}
