/*
 * Shows one message the signed-in user received and handles the reply posted back from the same
 * page. On a GET it loads the message named by the M_ID query value, sets flags for certain sender
 * IDs and checks the user's grade for message rights. It then lets messageinfor copy the message
 * into the public string fields that the page template renders. On a POST it builds a reply from
 * the user's own profile and two form fields, addresses it to the original sender's U_ID and
 * inserts it. It then shows a notice that redirects to the received-message list after two
 * seconds.
 */
using System;
using DRALEVIA.Template;
using DRALEVIA.Core;
using DRALEVIA.Model;
using DRALEVIA.Business;
namespace DRALEVIA.Page.user
{
    public class receivemessageinfo : UserBasePage
    {
        /// <summary>
        /// 留言内容详细信息
        /// </summary>
        public string content = "";
        /// <summary>
        /// 留言时间
        /// </summary>
        public string messagetime = "";
        /// <summary>
        /// Set to "1" only when the user's grade forbids messages and the sender type is neither
        /// "user" nor "administrator"; OnLoad then returns before any detail field is filled.
        /// </summary>
        public string ismessage = "";
        /// <summary>
        /// 联系人
        /// </summary>
        public string linman = "";
        /// <summary>
        /// 联系电话
        /// </summary>
        public string linkphone = "";
        /// <summary>
        /// 传真
        /// </summary>
        public string linkfax = "";
        /// <summary>
        /// 手机
        /// </summary>
        public string moblie = "";
        /// <summary>
        /// 联系地址
        /// </summary>
        public string address = "";

        /// <summary>
        /// 公司名称
        /// </summary>
        public string companyname = "";
        /// <summary>
        /// 性别
        /// </summary>
        public string sex = "";
        /// <summary>
        /// 标题
        /// </summary>
        public string title = "";
        /// <summary>
        /// 回复的标题
        /// </summary>
        public string rtitle = "";

        public string mesinfo = "";

        /// <summary>
        /// Set to 1 when the message's U_ID is -1, otherwise left at 0.
        /// </summary>
        public int systemmess;

        /// <summary>
        /// Becomes "nosend" for sender IDs 0, -1 and -2; it stays empty for any other sender or
        /// when no message is found.
        /// </summary>
        public string nousermessinfo = "";

        public string email="";
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = "我收到留言详细信息";
            pageinfo.OnLoadEvents = " usermessageinfo();";

            // A non-post request displays the message; the else branch handles the submitted
            // reply.
            if (!XYRequest.IsPost())
            {
                UserRegInfo urinfo = new UserRegInfo();
                UserReg ur = new UserReg();
                MessageInfo minfo = new MessageInfo();
                minfo = new Message().GetItem(Convert.ToInt64(XYRequest.GetQueryString("M_ID")));
                if (minfo != null)
                {
                    if (minfo.U_ID == -1)
                    {
                        systemmess = 1;
                    }
                    if (minfo.U_ID == 0 || minfo.U_ID == -1 || minfo.U_ID == -2)
                    {
                        nousermessinfo = "nosend";
                    }
                }


                #region 判断个人账户是否有查看留言权限

                // When no registration record comes back, neither the permission check nor
                // messageinfor runs, so every display field stays empty.
                urinfo = ur.GetItem(userinfo.userid);

                if (urinfo != null)
                {
                    // The grade flag is compared through its lowercase text, so "false" means no
                    // message rights. Even then, messages sent by a "user" or an "administrator"
                    // are still shown.
                    if (urinfo.GradePopedomInfo.UGP_IsMessage.ToString().ToLower() == "false")
                    {
                        if (!minfo.M_SenderType.ToString().Equals("user") && !minfo.M_SenderType.ToString().Equals("administrator"))
                        {
                            ismessage = "1";
                            return;
                        }
                    }
                    messageinfor();
                }


                #endregion
            }
            else
            {
                MessageInfo minfo = new MessageInfo();
                Message m = new Message();
                // Holds the result of Insert; a value of 0 or more is treated as success further
                // down.
                int backstr = 0;

                //个人用户
                minfo.Area_ID = userinfo.areaid;
                // Sender details are taken from the signed-in user's profile rather than from the
                // form; only the title and content come from posted fields.
                minfo.M_Adress = userinfo.areaname;
                minfo.M_CompanyName = userinfo.unitname;
                minfo.M_Content = XYRequest.GetFormString("rcontent");
                minfo.M_Email = userinfo.email;
                minfo.M_FHM = userinfo.fax;
                minfo.M_HasReply = true;
                minfo.M_Moblie = userinfo.mobile;
                minfo.M_PHMa = userinfo.telephone;
                minfo.M_RecverType = "user";
                minfo.M_Restore = false;
                minfo.M_SenderType = "user";
                minfo.M_Sex = userinfo.sexbool;
                minfo.M_Title = XYRequest.GetFormString("messageinfotitle");
                minfo.M_UserName = userinfo.linkman;
                minfo.M_UserType = true;
                minfo.U_ID = userinfo.userid;

                #region  个人用户回复只需查询留言id为多少的用户,而不用查询是公用户回复还是普通用户回复
                // The original message is loaded again so that the reply's recipient UR_ID is the
                // original sender's U_ID. If no message is found, UR_ID keeps its default value.
                MessageInfo mifo = new MessageInfo();
                mifo = new Message().GetItem(Convert.ToInt64(XYRequest.GetQueryString("M_ID")));
                if (mifo != null)
                {
                    minfo.UR_ID = mifo.U_ID;
                }

                #endregion

                backstr = m.Insert(minfo);

                if (backstr >= 0)
                {
                    // UpdateMess on the original message runs only after a successful insert and
                    // only when an M_ID was supplied.
                    if (XYRequest.GetQueryString("M_ID") != "")
                    {
                        Message message = new Message();
                        message.UpdateMess(Convert.ToInt64(XYRequest.GetQueryString("M_ID")));
                    }
                    // Both outcomes set PageError to 1 and refresh to the same list page; only the
                    // link text differs.
                    pageinfo.PageError = 1;
                    pageinfo.MsgboxText = "<a href=\"" + config.WebURL + "user/receivemessagelist." + config.Suffix + "\">回复成功，2秒钟自动跳转如果没有跳转请点此处！</a>";
                    pageinfo.Meta += "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "user/receivemessagelist." + config.Suffix + "\"> ";
                    pageinfo.MsgboxURL = "" + config.WebURL + "user/receivemessagelist." + config.Suffix + "";
                }
                else
                {
                    pageinfo.PageError = 1;
                    pageinfo.MsgboxText = "<a href=\"" + config.WebURL + "user/receivemessagelist." + config.Suffix + "\">回复失败，2秒钟自动跳转如果没有跳转请点此处！</a>";
                    pageinfo.Meta += "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "user/receivemessagelist." + config.Suffix + "\"> ";
                    pageinfo.MsgboxURL = "" + config.WebURL + "user/receivemessagelist." + config.Suffix + "";
                }
            }
        }

        /// <summary>
        /// 留言信息详细
        /// </summary>
        private void messageinfor()
        {
            // With an empty M_ID nothing is loaded and Update is not called.
            if (XYRequest.GetQueryString("M_ID").ToString() != "")
            {
                MessageInfo minfo = new MessageInfo();
                Message m = new Message();
                minfo = m.GetItem(Convert.ToInt64(XYRequest.GetQueryString("M_ID").ToString()));
                // A message whose recipient UR_ID is not the current user leaves every field empty
                // and returns before Update. Update therefore runs only for the user's own
                // messages or when no message was found.
                if (minfo != null && minfo.UR_ID != userinfo.userid)
                {
                    return;
                }
                if (minfo != null)
                {
                    content = minfo.M_Content.ToString();

                    title = minfo.M_Title.ToString();

                    // Both fields hold the reply prefix followed by the original title, so a title
                    // of "Hi" gives "回复：Hi".
                    rtitle = "回复：" + minfo.M_Title;
                    mesinfo = "回复：" + minfo.M_Title;

                    //发送日期
                    messagetime = minfo.M_AddTime.ToShortDateString();
                    companyname = minfo.M_CompanyName;
                    //联系人
                    linman = minfo.M_UserName;
                    email = minfo.M_Email;
                    // When the phone field is empty, linkphone falls back to the mobile number.
                    if (minfo.M_PHMa.ToString() != "")
                    {
                        linkphone = minfo.M_PHMa.ToString();
                    }
                    if ("" == linkphone)
                    {
                        linkphone = minfo.M_Moblie;
                    }
                    if (minfo.M_FHM.ToString() != "")
                    {
                        // linkfax starts empty, so a fax value of "123" becomes "-123".
                        linkfax = linkfax + "-" + minfo.M_FHM.ToString();
                    }
                    //联系电话
                    if (minfo.M_Moblie.ToString() != "")
                    {
                        moblie = minfo.M_Moblie.ToString();
                    }

                    //联系地址
                    if (minfo.M_Adress.ToString() != "")
                    {
                        address = minfo.M_Adress.ToString();
                    }
                    //信息标题
                    if (minfo.M_Title.ToString() != "")
                    {
                        title = minfo.M_Title.ToString();
                    }
                    //性别
                    if (minfo.M_Sex.ToString().ToLower() == "true")
                    {
                        sex = "先生";
                    }
                    else
                    {
                        sex = "女士";
                    }
                }
                // Update is called with the same M_ID after the fields are copied, and also when
                // GetItem returned null.
                m.Update(Convert.ToInt64(XYRequest.GetQueryString("M_ID").ToString()));
            }
        }
    }
}
