/*
 * Sends a message from the logged-in member to the site administrator. On POST, the sender details
 * are copied from the member profile and the title and body come from the form. The outcome is
 * reported through the page's message box fields.
 */
using System;
using DRALEVIA.Configuration;
using DRALEVIA.Core;
using DRALEVIA.Model;
using DRALEVIA.Business;

namespace DRALEVIA.Page.user
{
    /// <summary>
    /// 页面：发送留言。
    /// </summary>
    public class postadministratormessage : UserBasePage
    {
        /// <summary>
        /// 页面初始化事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = "给管理员留言";
            pageinfo.OnLoadEvents = " messageinfo();";
            if (XYRequest.IsPost())
            {
                administratormessageadd();
            }
        }
        /// <summary>
        /// 给管理员留写留言
        /// </summary>
        private void administratormessageadd()
        {
            MessageInfo msgModel = new MessageInfo();
            Message msgBll = new Message();
            msgModel.M_UserName = userinfo.linkman;
            msgModel.M_PHMa = userinfo.telephone;
            msgModel.M_Moblie = userinfo.mobile;
            msgModel.M_Adress = userinfo.areaname;
            msgModel.M_Email = userinfo.email;
            msgModel.M_HasReply = false;
            msgModel.U_ID = userinfo.userid;
            msgModel.Area_ID = userinfo.areaid;
            msgModel.M_Sex = userinfo.sexbool;
            msgModel.M_Content = XYRequest.GetFormString("admincontent");
            msgModel.M_Title = XYRequest.GetFormString("messtitle");
            msgModel.M_RecverType = "";
            msgModel.M_UserType = true;
            msgModel.M_CompanyName = userinfo.unitname;
            // The message is stored with sender type administrator, no reply flag, and empty reply
            // title and body.
            msgModel.M_SenderType = "administrator";
            msgModel.UR_ID = 0;
            msgModel.ClickNum = 1;
            msgModel.M_RTitle = "";
            msgModel.M_Restore = false;
            msgModel.M_RContent = "";
            int i = 0;
            i = msgBll.Insert(msgModel);
            if (i >= 0)
            {
                // Both outcomes set PageError to 1 and fill MsgboxText and MsgboxURL. Only success
                // adds a meta refresh that moves to the member index after 2 seconds.
                pageinfo.PageError = 1;
                pageinfo.MsgboxText = "留言成功！"+'\u000a'+" 系统会在5秒后自动跳转到指定页面！";
                pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "user/index." + config.Suffix + "\"> ";
                pageinfo.MsgboxURL = "" + config.WebURL + "user/index." + config.Suffix + "";
            }
            else
            {
                pageinfo.PageError = 1;
                pageinfo.MsgboxText = "留言失败！";
                // On failure, the link leads back to this message form.
                pageinfo.MsgboxURL = "" + config.WebURL + "user/postadministratormessage." + config.Suffix + "";
            }
        }
    }
}
