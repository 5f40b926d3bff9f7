/*
 * Edits one of the member's link entries, identified by the LinkId query value. A GET loads the
 * entry into link for the form. A post builds a new record from the SiteName, Url and LogoUrl form
 * fields plus the current user id, then updates it and redirects to the link list on success.
 */
using System;
using DRALEVIA.Business;
using System.Web;
using DRALEVIA.Core;
using DRALEVIA.Model;


namespace DRALEVIA.Page.user
{
    public class userfirendlinkadd : UserBasePage
    {
        protected UserFirendLinkinfo link = new UserFirendLinkinfo();
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = "修改友情链接";
            
           
            // A non-numeric LinkId makes Convert.ToInt32 throw; a null string converts to 0.
            int linkid = Convert.ToInt32(DRALEVIA.Core.XYRequest.GetQueryString("LinkId"));

            if (XYRequest.IsPost())
            {
                Edit();
            }
            else
            {
                GetLink(linkid);
            }
        }
        /// <summary>
        /// 获取友情链接信息
        /// </summary>
        public void GetLink(int LinkId)
        {
            DRALEVIA.Business.UserFirendLink Ulink = new DRALEVIA.Business.UserFirendLink();
            link = Ulink.GetItem(LinkId);
        }
        /// <summary>
        /// 保存修改后的友情链接
        /// </summary>
        public void Edit()
        {
            DRALEVIA.Model.UserFirendLinkinfo ulink = new DRALEVIA.Model.UserFirendLinkinfo();
            
            ulink.SiteName = XYRequest.GetFormString("SiteName");
            ulink.Url = XYRequest.GetFormString("Url");
            ulink.LogoUrl=XYRequest.GetFormString("LogoUrl");
            // The id comes from the query string, not the form, so the post must keep LinkId in
            // the URL.
            ulink.LinkId = Convert.ToInt32(XYRequest.GetQueryString("LinkId"));
            ulink.UserID = userinfo.userid;
            
            DRALEVIA.Business.UserFirendLink uurlink = new DRALEVIA.Business.UserFirendLink();
            int result = uurlink.Update(ulink);
            // Update results of 0 or more go straight to the list, and negative results show the
            // failure message.
            if (result >= 0)
            {
                GotoPage(config.WebURL + "user/userfirendlink." + config.Suffix);
            }
            else
            {
                GotoMsgBoxPage("修改失败！", config.WebURL + "user/userfirendlink." + config.Suffix);
            }
           
        }
    }
}
