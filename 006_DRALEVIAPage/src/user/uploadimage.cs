/*
 * Works like the banner upload, but for the account's profile image. It sets the title and tab,
 * then passes the request to UploadManage with the UserImage attachment kind and the current user
 * id.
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
    /// UploadImage 上传形象图片
    /// </summary>
    public class uploadimage : UserBasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = "用户上传形象图片";
            pageinfo.TabName = "u_User";
            UploadManage.Upload(this,AttachmentItem.UserImage,1,false, userinfo.userid,false);
        }
    }
}
