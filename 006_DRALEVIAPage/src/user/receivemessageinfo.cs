/*
 * Shows a logged-in user one message they received and handles their reply to it. On a normal
 * request it loads the message named by the M_ID query value and marks whether it came from a
 * system or non-user sender. It then either flags that replying is blocked for this user's grade
 * or fills the public display fields through messageinfor. On a post it builds a reply from the
 * user's own profile and the form fields, and addresses it to the original sender. It inserts the
 * reply, updates the original message, and redirects to the received-message list.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DRALEVIA.Template;
using DRALEVIA.Business;
using DRALEVIA.Core;
using DRALEVIA.Model;
using DRALEVIA.Label;

namespace DRALEVIA.Page.user
{
    public class receivemessageinfo : UserBasePage
    {
        
        /// <summary>
        /// Public fields hold what the page displays; each starts empty, so any value the message
        /// lacks stays blank.
        /// </summary>
        public string content = "";
        public string messagetime = "";
        public string ismessage = "";//是否能回复消息
        public string linman = "";//联系人
        public string linkphone = "";//联系电话
        public string linkfax = "";//传真
        public string moblie = "";//手机
        public string address = "";//地址
        public string companyname = "";//公司名称
        public string sex = "";//性别
        public string title = "";
        public string rtitle = "";
        public string mesinfo = "";
        public string nousermessinfo = "";//没有发送消息人信息
        public string email = "";
        /// <summary>
        /// Stays 0 unless the loaded message has U_ID -1.
        /// </summary>
        public int systemmess;
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = "我收到留言详细信息";
            pageinfo.OnLoadEvents = " usermessageinfo();";

            if (!XYRequest.IsPost())
            {
                //否能留言处理
                UserRegInfo reginfo = new UserRegInfo();
                UserReg reg = new UserReg();
                MessageInfo messageinfo = new MessageInfo();
                // The same M_ID lookup is repeated in the post branch and in messageinfor, so each
                // path reloads the message on its own.
                messageinfo = new Message().GetItem(System.Convert.ToInt64(XYRequest.GetQueryString("M_ID")));
                if (messageinfo != null)
                {
                    if (messageinfo.U_ID == -1) //表示系统信息
                    {
                        systemmess = 1;
                    }
                    // U_ID values 0, -1 and -2 all mean no sending user, so the sender's details
                    // are flagged as unavailable.
                    if (messageinfo.U_ID == 0 || messageinfo.U_ID == -1 || messageinfo.U_ID == -2)
                    {
                        nousermessinfo = "nosend"; //表示没有发送消息的人
                    }

                }
                reginfo = reg.GetItem(userinfo.userid);
                if (reginfo != null)
                {
                    // Replying is blocked only when the user's grade denies messaging and the
                    // sender type is neither "user" nor "administrator". In that case messageinfor
                    // is skipped, so the message body and sender fields stay empty.
                    if (reginfo.GradePopedomInfo.UGP_IsMessage.ToString().ToLower() == "false" && !messageinfo.M_SenderType.ToString().Equals("user") && !messageinfo.M_SenderType.ToString().Equals("administrator"))
                    {
                        ismessage = "1";
                    }
                    else
                    {
                        messageinfor();
                    }
                }
            }
            else
            {
                MessageInfo messageinfo = new MessageInfo();
                Message message = new Message();
                int result = 0;
                // Every sender detail on the reply comes from the logged-in user's profile; only
                // the title and content come from the posted form.
                messageinfo.Area_ID = userinfo.areaid;
                messageinfo.M_Adress = userinfo.areaname;
                messageinfo.M_CompanyName = userinfo.unitname;
                messageinfo.M_Content = XYRequest.GetFormString("rcontent");
                messageinfo.M_Email = userinfo.email;
                messageinfo.M_FHM = userinfo.fax;
                messageinfo.M_HasReply = true;
                messageinfo.M_Moblie = userinfo.mobile;
                messageinfo.M_PHMa = userinfo.telephone;
                messageinfo.M_RecverType = "user";
                messageinfo.M_Restore = false;
                messageinfo.M_SenderType = "user";
                messageinfo.M_Sex = userinfo.sexbool;
                messageinfo.M_Title = XYRequest.GetFormString("messageinfotitle");
                messageinfo.M_UserName = userinfo.linkman;
                messageinfo.M_UserType = true;
                messageinfo.U_ID = userinfo.userid;
                MessageInfo messageinfos = new MessageInfo();
                messageinfos = new Message().GetItem(System.Convert.ToInt64(XYRequest.GetQueryString("M_ID")));
                if (messageinfos != null)
                {
                    // The reply's recipient is the original message's sender. If the original is
                    // not found, UR_ID is left at its default.
                    messageinfo.UR_ID = messageinfos.U_ID;
                }
                result = message.Insert(messageinfo);

                // Any non-negative insert result counts as success. Both outcomes show a message
                // box and redirect to the received-message list after 2 seconds.
                if (result >= 0)
                {
                    // The original message is updated only after a successful insert and only when
                    // M_ID is present.
                    if (XYRequest.GetQueryString("M_ID") != "")
                    {
                        new Message().UpdateMess(System.Convert.ToInt64(XYRequest.GetQueryString("M_ID")));
                    }
                    pageinfo.PageError = 1;
                    pageinfo.MsgboxText = "<a href=\"" + config.WebURL + "user/receivemessagelist." + config.Suffix + "\">回复成功，2秒钟自动跳转如果没有跳转请点此处！</a>";
                    pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "user/receivemessagelist." + config.Suffix + "\"> ";
                    pageinfo.MsgboxURL = "" + config.WebURL + "user/receivemessagelist." + config.Suffix + "";
                }
                else
                {
                    pageinfo.PageError = 1;
                    pageinfo.MsgboxText = "<a href=\"" + config.WebURL + "user/receivemessagelist." + config.Suffix + "\">回复失败，2秒钟自动跳转如果没有跳转请点此处！</a>";
                    pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "user/receivemessagelist." + config.Suffix + "\"> ";
                    pageinfo.MsgboxURL = "" + config.WebURL + "user/receivemessagelist." + config.Suffix + "";
                }
            }
        }

        /// <summary>
        /// Fills the display fields from the message in M_ID, then passes the same id to
        /// Message.Update.
        /// </summary>
        private void messageinfor()
        {
            if (XYRequest.GetQueryString("M_ID").ToString() != "")
            {
                MessageInfo messageinfo = new MessageInfo();
                Message message = new Message();
                messageinfo = message.GetItem(System.Convert.ToInt64(XYRequest.GetQueryString("M_ID").ToString()));
                // Returns without filling fields or calling Update when the message belongs to
                // another recipient. This keeps one user from viewing another's message by
                // changing M_ID.
                if (messageinfo != null && messageinfo.UR_ID != userinfo.userid)
                {
                    return;
                }
                if (messageinfo != null)
                {
                    content = messageinfo.M_Content.ToString();
                    title = messageinfo.M_Title.ToString();
                    rtitle = "回复：" + messageinfo.M_Title;
                    mesinfo = "回复：" + messageinfo.M_Title;
                    messagetime = messageinfo.M_AddTime.ToShortDateString();
                    //人信息
                    companyname = messageinfo.M_CompanyName;
                    linman = messageinfo.M_UserName;
                    email = messageinfo.M_Email;

                    if (messageinfo.M_PHMa.ToString() != "")
                    {
                        linkphone = messageinfo.M_PHMa.ToString();
                    }
                    // Falls back to the mobile number when the landline is empty, so linkphone
                    // holds whichever number exists.
                    if ("" == linkphone)
                    {
                        linkphone = messageinfo.M_Moblie;
                    }
                    if (messageinfo.M_FHM.ToString() != "")
                    {
                        // linkfax starts empty, so a fax value of 12345 is stored as "-12345".
                        linkfax = linkfax + "-" + messageinfo.M_FHM.ToString();
                    }
                    if (messageinfo.M_Moblie.ToString() != "")
                    {
                        moblie = messageinfo.M_Moblie.ToString();
                    }
                    if (messageinfo.M_Adress.ToString() != "")
                    {
                        address = messageinfo.M_Adress.ToString();
                    }
                    if (messageinfo.M_Title.ToString() != "")
                    {
                        title = messageinfo.M_Title.ToString();
                    }
                    // The sex flag is compared as text. "True" gives 先生, and any other value,
                    // false included, gives 女士.
                    if (messageinfo.M_Sex.ToString().ToLower() == "true")
                    {
                        sex = "先生";
                    }
                    else
                    {
                        sex = "女士";
                    }
                }

                // This is reached both for a missing message and for one addressed to the current
                // user.
                message.Update(Convert.ToInt64(XYRequest.GetQueryString("M_ID").ToString()));
            }
        }
    }
}
