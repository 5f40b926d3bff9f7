/*
 * Page for uploading the account's shop banner. After the user-center checks it sets the title and
 * active tab, then hands the request to UploadManage with the UserBanner attachment kind and the
 * current user id.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using DRALEVIA.Core;
using DRALEVIA.Business;
using DRALEVIA.Configuration;
using DRALEVIA.Model;
using DRALEVIA.Page.Upload;

namespace DRALEVIA.Page.user
{
    /// <summary>
    /// Banner 上传Banner图片
    /// </summary>
    public class uploadbanner : UserBasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = "上传网店Banner";
            pageinfo.TabName = "u_banner";
            UploadManage.Upload(this, AttachmentItem.UserBanner,1,false, userinfo.userid, false);
        }
    }
}
