/*
 * Lets a logged-in person post a message to the administrator. On a POST, the messtitle and
 * admincontent form fields are checked and copied, together with the user's profile data, into a
 * MessageInfo, which is inserted through Business.Message. The outcome is shown on a message-box
 * page that leads either to person/index or back to this form. GET requests only clear
 * OnLoadEvents.
 */
using System;
using DRALEVIA.Business;

namespace DRALEVIA.Page.person
{
    public class postadministratormessage : PersonBasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            pageinfo.PageTitle = "给管理员留言";
            pageinfo.OnLoadEvents = "";
            if (userinfo.userid.ToString() != "")
            {
                if (DRALEVIA.Core.XYRequest.IsPost())
                {
                    administratormessageadd();
                }
                else
                {
                    pageinfo.OnLoadEvents = "";
                }
            }
            else
            {
                // This branch flags a page error, shows a link to the login page and adds a meta
                // refresh that goes there after two seconds.
                pageinfo.PageError = 1;
                pageinfo.MsgboxText = "<a href=\"" + config.WebURL + "login." + config.Suffix + "\">您还没有登录！！</a>";
                pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "login." + config.Suffix + "\"> ";
            }
        }
        private void administratormessageadd()
        {

            DRALEVIA.Model.MessageInfo mi = new DRALEVIA.Model.MessageInfo();
            DRALEVIA.Business.Message Mes = new DRALEVIA.Business.Message();
            string messtitle = DRALEVIA.Core.XYRequest.GetFormString("messtitle").Trim();
            string admincontent = DRALEVIA.Core.XYRequest.GetFormString("admincontent").Trim();
            // The trimmed values are used only for this emptiness check, so whitespace-only input
            // is rejected.
            if (messtitle.Equals("") || admincontent.Equals(""))
            {
                GotoMsgBoxPage("留言标题和内容不能为空！", config.WebURL + "person/postadministratormessage." + config.Suffix);
                return;
            }

            mi.M_UserName = userinfo.realname;
            mi.M_FHM = "";
            mi.M_PHMa = userinfo.telephone;
            mi.M_Moblie = userinfo.mobile;
            mi.M_Adress = userinfo.address;
            mi.M_Email = "";
            mi.M_HasReply = false;
            mi.U_ID = userinfo.userid;
            // Title and content are stored as submitted, without the trimming applied in the check
            // above.
            mi.M_Content = DRALEVIA.Core.XYRequest.GetFormString("admincontent");
            mi.M_Title = DRALEVIA.Core.XYRequest.GetFormString("messtitle");
            mi.M_RecverType = "";
            mi.M_UserType = false;
            mi.M_CompanyName = "";
            // The sender type is "administrator", and the email, fax and company fields are empty.
            // The contact details come from the session user.
            mi.M_SenderType = "administrator";
            mi.UR_ID = 0;
            mi.Area_ID = userinfo.areaid;
            mi.ClickNum = 1;
            mi.M_Sex = userinfo.sexbool;
            mi.M_Restore = false;
            int i = 0;
            i = Mes.Insert(mi);
            // Any non-negative result from Insert, including 0, counts as success.
            if (i >= 0)
            {
                GotoMsgBoxPage("留言成功！", config.WebURL + "person/index." + config.Suffix);
            }
            else
            {
                GotoMsgBoxPage("留言失败！", config.WebURL + "person/postadministratormessage." + config.Suffix);
            }
        }



        public string ui_name = "";

    }
}
