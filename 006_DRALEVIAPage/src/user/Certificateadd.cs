/*
 * Adds a company certificate for the logged-in member. On a post, the form is read into a
 * certificate record and stored. The new record's id is then passed to the attachment upload step.
 * The id comes back through a ref parameter, so the upload call sees 0 when nothing was posted or
 * when the form was rejected before storing. Success and failure both set a message link and a
 * meta refresh that redirects after 2 seconds, either to the certificate list or back to this
 * form.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DRALEVIA.Business;
using DRALEVIA.Model;

namespace DRALEVIA.Page.user
{
    public class certificateadd : UserBasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = "发布企业证书";
            pageinfo.TabName = "u_Certificate";
            pageinfo.OnLoadEvents = "basicinfo();";
            long U_ID = userinfo.userid;
            long infoID = 0;
            if (DRALEVIA.Core.XYRequest.IsPost() == true)
            {
               Insert(U_ID,ref infoID);
            }
            // Upload runs on every load, posted or not, and receives whatever id Insert left in
            // infoID, which starts at 0.
            DRALEVIA.Page.Upload.UploadManage.Upload(this, DRALEVIA.Model.AttachmentItem.PageAttachment, 1, true, infoID);
        }
        public void Insert(long  U_ID,ref long infoID)
        {
            DRALEVIA.Model.UserInfo u = new DRALEVIA.Model.UserInfo();
          
            DRALEVIA.Business.UserInfo uu = new DRALEVIA.Business.UserInfo();
            uu.GetItem(U_ID);
            long retifaicaObj;
            DRALEVIA.Model.CertificateInfo certifaica = new DRALEVIA.Model.CertificateInfo();
            certifaica.U_ID = U_ID;
            certifaica.CE_Name =DRALEVIA.Core.XYRequest.GetFormString("txtname");
            certifaica.CE_Organ = DRALEVIA.Core.XYRequest.GetFormString("txtorgan");
            // Unlike the dates below, a certificate type that is not a number has no fallback and
            // is rejected with the failure message.
            int ceType;
            if (!int.TryParse(DRALEVIA.Core.XYRequest.GetFormString("txttype"), out ceType))
            {
                pageinfo.PageError = 1;
                pageinfo.MsgboxText = "<a href=\"" + config.WebURL + "user/certificateadd." + config.Suffix + "\"> 添加失败，2秒钟自动跳转如果没有跳转请点此处！</a>";
                pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "user/certificateadd." + config.Suffix + "\"> ";
                return;
            }
            certifaica.CE_Type = ceType;
            try
            {
                certifaica.CE_Upto = Convert.ToDateTime(DRALEVIA.Core.XYRequest.GetFormString("txtupto"));
            }
            catch
            {
                // If the expiry text does not convert to a date, Convert throws and the current
                // local time is used instead. For example, "abc" becomes now.
                certifaica.CE_Upto = System.DateTime.Now.ToLocalTime();
            }

            try
            {
                certifaica.CE_Begin = Convert.ToDateTime(DRALEVIA.Core.XYRequest.GetFormString("txtbegin"));
            }
            catch
            {
                // The start date has the same fallback, so a blank start and a blank expiry both
                // end up at the time of the request.
                certifaica.CE_Begin = System.DateTime.Now.ToLocalTime();
            }
            certifaica.CE_Isopen = true;
            DRALEVIA.Business.Certificate cert = new DRALEVIA.Business.Certificate();
           // Only a result greater than zero counts as success. The id from the out parameter is
           // copied to infoID whatever the result is, so the upload step always receives it.
           int rt= cert.Insert(certifaica,out retifaicaObj);
           infoID = retifaicaObj;
            if (rt > 0)
            {
                // PageError is set to 1 for success as well as failure; only the link text and the
                // redirect target differ.
                pageinfo.PageError =1;
                pageinfo.MsgboxText = "<a href=\"" + config.WebURL + "user/certificatelist." + config.Suffix + "\">添加成功，2秒钟自动跳转如果没有跳转请点此处！</a>";
                pageinfo .Meta =pageinfo .Meta+ "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "user/certificatelist." + config.Suffix + "\"> ";
            }
            else
            {
                pageinfo.PageError = 1;
                pageinfo.MsgboxText = "<a href=\"" + config.WebURL + "user/certificateadd." + config.Suffix + "\"> 添加失败，2秒钟自动跳转如果没有跳转请点此处！</a>";
                pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "user/certificateadd." + config.Suffix + "\"> ";
            }
        }
    }
}
