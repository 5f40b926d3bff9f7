/*
 * Adds a friend link for the logged-in member. A GET loads the user's account and registration
 * records into eu and ur. A post builds a link from the Url, LogoUrl and SiteName form fields for
 * the current user and inserts it. It then redirects to the link list on success, or shows a
 * failure message linking back to it.
 */
using System;
using DRALEVIA.Page;
using DRALEVIA.Core;
using DRALEVIA.Label;
using DRALEVIA.Business;
using DRALEVIA.Configuration;

namespace DRALEVIA.Page.user
{
    public class userfirendlinkedit : UserBasePage
    {
        protected DRALEVIA.Model.UserInfo eu = new DRALEVIA.Model.UserInfo();
        protected DRALEVIA.Model.UserRegInfo ur = new DRALEVIA.Model.UserRegInfo();
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = "新增友情链接";
            if (!XYRequest.IsPost())
            {
                GetUser(userinfo.userid);
            }
            else
            {
                Insert();
            }

        }

        public void GetUser(long U_ID)
        {
            DRALEVIA.Business.UserInfo eubll = new DRALEVIA.Business.UserInfo();
            eu = eubll.GetItem(U_ID);

            DRALEVIA.Business.UserReg urbll = new DRALEVIA.Business.UserReg();
            ur = urbll.GetItem(U_ID);

        }



        public void Insert()
        {
            DRALEVIA.Model.UserFirendLinkinfo model = new DRALEVIA.Model.UserFirendLinkinfo();

            // Empty Url and LogoUrl are stored as ""; an empty SiteName leaves the model's own
            // default untouched.
            if (XYRequest.GetFormString("Url") != "")
            {
                model.Url = XYRequest.GetFormString("Url");
            }
            else
            {
                model.Url = "";
            }
            if (XYRequest.GetFormString("LogoUrl") != "")
            {
                model.LogoUrl = XYRequest.GetFormString("LogoUrl");
            }
            else
            {
                model.LogoUrl = "";
            }
            if (XYRequest.GetFormString("SiteName") != "")
            {
                model.SiteName = XYRequest.GetFormString("SiteName");
            }
            // The link is always owned by the logged-in user, never by a form value.
            model.UserID = userinfo.userid;

            DRALEVIA.Business.UserFirendLink userfriendlinkbll = new DRALEVIA.Business.UserFirendLink();
            int i = userfriendlinkbll.Insert(model);
            // Only a positive insert result counts as success.
            if (i > 0)
            {
                GotoPage(config.WebURL + "user/userfirendlink." + config.Suffix);
            }
            else
            {
                GotoMsgBoxPage("操作失败！", config.WebURL + "user/userfirendlink." + config.Suffix);
            }
            // eu and ur are loaded after the insert attempt, the same way the GET path loads them.
            GetUser(userinfo.userid);
        }


    }
}
