/*
 * Lets a logged-in user send a message to the site administrator. A GET only sets the page title
 * and the client onload script. A post builds a MessageInfo from the user's stored profile plus
 * the form's type, title and content, inserts it and redirects with a result message.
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
    public class postadministratormessage:UserBasePage
    {
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = "给管理员留言";
            pageinfo.OnLoadEvents = " messageinfo();";
            if (XYRequest.IsPost())
            {
                administratormessageadd();
            }
        }

        private void administratormessageadd()
        {
            MessageInfo messageinfo = new MessageInfo();
            Message message = new Message();

            // Contact details are taken from the logged-in user's profile, not from form fields.
            messageinfo.M_UserName = userinfo.linkman;
            messageinfo.M_PHMa = userinfo.telephone;
            messageinfo.M_Moblie = userinfo.mobile;
            messageinfo.M_Adress = userinfo.areaname;
            messageinfo.M_Email = userinfo.email;
            messageinfo.M_HasReply = false;
            messageinfo.U_ID = userinfo.userid;
            messageinfo.Area_ID = userinfo.areaid;
            messageinfo.M_Sex = userinfo.sexbool;
            string messtype = string.Empty;
            // Type codes 1 to 6 map to a bracketed prefix on the title. For example, type "3" with
            // title "发货慢" gives "[投诉]发货慢". Any other value adds no prefix.
            switch(XYRequest.GetFormString("type")) 
            {
                case "1":
                    messtype = "[求助]";
                    break;
                 case "2":
                    messtype = "[建议]";
                    break;
                 case "3":
                    messtype = "[投诉]";
                    break;
                 case "4":
                    messtype = "[表扬]";
                    break;
                 case "5":
                    messtype = "[业务联系]";
                    break;
                 case "6":
                    messtype = "[升级会员]";
                    break;
            }
            messageinfo.M_Content = XYRequest.GetFormString("admincontent");
            messageinfo.M_Title = messtype+ XYRequest.GetFormString("messtitle");
            messageinfo.M_RecverType = "";
            messageinfo.M_UserType = true;
            messageinfo.M_CompanyName = userinfo.unitname;
            // Marks the message as addressed to the administrator; the receiver type is left
            // empty.
            messageinfo.M_SenderType = "administrator";
            messageinfo.UR_ID = 0;
            messageinfo.ClickNum = 1;
            messageinfo.M_RTitle = "";
            messageinfo.M_Restore = false;
            messageinfo.M_RContent = "";

            int result = 0;
            result = message.Insert(messageinfo);
            // Zero and positive insert results count as success and go to the user index; negative
            // results return to this form.
            if (result >= 0)
            {
                GotoMsgBoxPage("留言成功！", string.Concat(config.WebURL,"user/index.", config.Suffix, ""));
            }
            else
            {
                GotoMsgBoxPage("留言失败！", string.Concat(config.WebURL,"user/postadministratormessage.", config.Suffix, ""));
            }
        }
    }
}
