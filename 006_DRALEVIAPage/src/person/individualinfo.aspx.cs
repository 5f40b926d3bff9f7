/*
 * Shows and saves the signed-in member's personal profile. On a GET, OnLoad trims the cached
 * profile fields and queues a client-side IndividualLoad call with a sex code. On a POST, OnLoad
 * hands off to Update, which builds an IndividualInfo from the form and either inserts or updates
 * it. Update then sets a message box and a two-second meta refresh back to this page. On every
 * request, GET or POST, the avatar upload handler runs for the member's id.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DRALEVIA.Core;

using DRALEVIA.Business;
using DRALEVIA.Model;
using DRALEVIA.Template;
using DRALEVIA.Configuration;
using DRALEVIA.Page.Upload;
namespace DRALEVIA.Page.person
{
	/// <summary>
	/// 个人会员信息资料页面加载处理类
	/// </summary>
    public class individualinfo : PersonBasePage
    {
        /// <summary>
        /// Filled by Update from the posted form and passed to the data layer for the insert or
        /// update.
        /// </summary>
        protected IndividualInfo Ind = new IndividualInfo();

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = "个人信息修改";
            pageinfo.TabName = "u_Individual";
            pageinfo.OnLoadEvents = "";
            Int64 userid = userinfo.userid;
            if (!XYRequest.IsPost())
            {
                Individual read = new Individual();
                // The client script receives "1" when sexbool is true and "2" otherwise.
                string i = "1";
                if (!(this.userinfo.sexbool))
                {
                    i = "2";
                }
                // Trim on a null string throws, so each of these four profile fields must be
                // non-null on a GET.
                this.userinfo.realname = this.userinfo.realname.Trim();
                this.userinfo.idcode = this.userinfo.idcode.Trim();
                this.userinfo.zipcode = this.userinfo.zipcode.Trim();
                this.userinfo.telephone = this.userinfo.telephone.Trim();
                pageinfo.OnLoadEvents = "IndividualLoad('" + i + "');";
            }
            else
            {
                // Update overwrites MsgboxText whether the write succeeds or fails, so this login
                // link text is replaced before the page renders.
                pageinfo.PageError = 1;
                pageinfo.MsgboxText = "<a href=\"" + this.config.WebURL + "login." + this.config.Suffix + "\">请稍等.....！</a>";
                this.Update();
            }
            #region 头象上传资料
            // This sits outside the GET/POST branch, so the upload handler is called on every
            // request with the member id as owner.
            UploadManage.Upload(this, AttachmentItem.photo120, 1, false, userid);
            #endregion
        }

        /// <summary>
        /// 修改方法
        /// </summary>
        public void Update()
        {
            // The record key comes from the signed-in user, not from the form, so a post can only
            // target the caller's own profile.
            this.Ind.U_ID = this.userinfo.userid;
            this.Ind.UI_Name = XYRequest.GetFormString("txtname");
            // Only the exact form value "1" sets UI_Sex to true; any other value, including an
            // empty one, stores false.
            if (XYRequest.GetFormString("sext").ToString() == "1")
            {
                this.Ind.UI_Sex = true;
            }
            else
            {
                this.Ind.UI_Sex = false;
            }
            this.Ind.UI_Address = XYRequest.GetFormString("txtaddress");
            this.Ind.UI_Code = XYRequest.GetFormString("txtcode");
            // Convert.ToInt32 throws on a non-numeric area id, which aborts the save.
            this.Ind.AreaID = Convert.ToInt32(XYRequest.GetFormString("areatypeid"));
            this.Ind.Telephone = XYRequest.GetFormString("txtphone");
            this.Ind.UI_Mobil = XYRequest.GetFormString("txtMobile");
            this.Ind.UI_Postcode = XYRequest.GetFormString("txtpostcard");
            this.Ind.UI_Flag = 0;
            this.Ind.U_Email = XYRequest.GetFormString("email");
            Individual dal = new Individual();
            int i = 0;
            // The hidden "type" field chooses the operation: exactly "insert" adds a row, and any
            // other value updates the existing one.
            if (XYRequest.GetFormString("type").ToString() == "insert")
            {
                i = dal.Insert(Ind);
            }
            else
            {
                i = dal.Update(Ind);
            }

            // A positive affected count is success; zero or a negative value shows the failure
            // message instead.
            if (i > 0)
            {
                // Runs only after a successful write.
                UpdateSessionUserInfo();
                pageinfo.PageError = 1;
                pageinfo.MsgboxText = "<a href=\"" + this.config.WebURL + "person/individualinfo." + this.config.Suffix + "\">修改成功，2秒钟自动跳转如果没有跳转请点此处！</a>";
                pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"2; url=" + this.config.WebURL + "person/individualinfo." + this.config.Suffix + "\"> ";
            }
            else
            {
                pageinfo.PageError = 1;
                pageinfo.MsgboxText = "<a href=\"" + this.config.WebURL + "person/individualinfo." + this.config.Suffix + "\">修改失败，2秒钟自动跳转如果没有跳转请点此处！</a>";
                pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"2; url=" + this.config.WebURL + "person/individualinfo." + this.config.Suffix + "\">  ";
            }
        }
    }
}
