/*
 * Saves the shop announcement of the logged-in user. A post calls InsertAndUpdate and returns
 * before the page title is set, so only a GET sets the title.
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
    public class userannounce:UserBasePage
    {
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            if (XYRequest.IsPost())
            {
                InsertAndUpdate(userinfo.userid);
                return;
            }
            pageinfo.PageTitle = "网站公告";
        }

        /// <summary>
        /// 更新操作
        /// </summary>
        public void InsertAndUpdate(long userid)
        {
            // This local shadows the page's userinfo field, so this.userinfo is used below for the
            // logged-in user.
            UserAnnounceInfo userinfo = new UserAnnounceInfo();
         
            int result = 0;
            // Content over 600 characters skips the save, so result stays 0 and the failure
            // message appears. Empty content is saved as an empty announcement.
            if (XYRequest.GetFormString("Content").Length <= 600)
            {
                if (XYRequest.GetFormString("Content") != "")
                {
                    userinfo.Centent = XYRequest.GetFormString("Content");
                }
                else
                {
                    userinfo.Centent = "";
                }
                userinfo.UserID = this.userinfo.userid;
                UserAnnounce announce = new UserAnnounce();
                result = announce.InsertAndUpdate(userinfo);
            }
          
          
            if (result > 0)
            {
                // On success the in-memory user record also takes the new text. Success passes 2
                // to the message page, while failure uses the two-argument call.
                this.userinfo.shopannounce = userinfo.Centent;
                GotoMsgBoxPage("更新成功！", 2, config.WebURL + "user/userannounce." + config.Suffix); return;
            }
            else
            {
                GotoMsgBoxPage("操作失败！", config.WebURL + "user/userannounce." + config.Suffix); return;
            }
        }
    }
}
