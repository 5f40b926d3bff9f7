/*
 * Base for personal-member pages. After the inherited user-center load, it redirects accounts
 * whose usertype flag is set to the user area and fills in the member's avatar link. It then
 * limits unaudited members, and members with an empty real name, to a short list of allowed pages.
 * Any other page sends them to a message page that points at the profile form.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using DRALEVIA.Core;
using DRALEVIA.Business;
using DRALEVIA.Configuration;
using DRALEVIA.Model;
using DRALEVIA.Plugin.DZ;

namespace DRALEVIA.Page.person
{
    public class PersonBasePage : UserCenter
    {
        /// <summary>
        /// 页面检查
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (userinfo.usertype)
            {
                Response.Redirect(config.WebURL + "user/");
            }
            userinfo.imgurl = Attachment.GetInfoDefaultImgHref(AttachmentItem.PersonImage, userinfo.userid);
            //检查页面状态
            IsAllowSeeInfo();
        }
        private void IsAllowSeeInfo()
        {
            string PageName = XYRequest.GetPageName();
            // Matching is by substring, so any page name containing one of these entries is
            // allowed; the resume entry is built with the site's configured suffix.
            string[] page_array = { "index", "individualinfo", "individuallist", "edituserpassword", "resume." + webInfo.WebSuffix };
            int page_array_length = 0;
            // The counter records how many allowed entries occur in the current page name; zero
            // means the page is off-limits.
            if (userinfo.isaudited.Equals(false))
            {
                for (int access_page_index = 0; access_page_index < page_array.Length; access_page_index++)
                {
                    if (PageName.Contains(page_array[access_page_index]))
                    {
                        page_array_length += 1;
                    }
                }
                if (page_array_length.Equals(0))
                {
                    GotoMsgBoxPage("抱歉你还没有通过审核,无法进行其他操作！", 3, config.WebURL + "person/individualinfo." + config.Suffix);
                }
            }
            // The counter is not reset here, so when the audit check already found a match this
            // check also passes.
            if (userinfo.realname == "")
            {
                for (int access_page_index = 0; access_page_index < page_array.Length; access_page_index++)
                {
                    if (PageName.Contains(page_array[access_page_index]))
                    {
                        page_array_length += 1;
                    }
                }
                if (page_array_length.Equals(0))
                {
                    GotoMsgBoxPage("请填写完整的资料！", 3, config.WebURL + "person/individualinfo." + config.Suffix);
                }
            }
        }
    }
}
