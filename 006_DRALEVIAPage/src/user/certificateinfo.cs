/*
 * Lets a signed-in user view and edit one of their certificates, chosen by the ce_id query value.
 * Uploaded images are saved for that id on every request. On a GET it loads the record, drops it
 * if it belongs to another user, and copies its fields into public strings for the page markup. It
 * also fetches the audit reason and advice when the certificate has not passed review. On a post,
 * Upadte builds a record from the form and saves it, then a message box reports success or failure
 * and points back to the certificate list.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DRALEVIA.Core;
using DRALEVIA.Business;
using DRALEVIA.Model;
using DRALEVIA.Page.Upload;

namespace DRALEVIA.Page.user
{
    public class certificateinfo : UserBasePage
    {
        /// <summary>
        /// These public fields are read by the page markup and keep their empty or null defaults
        /// when no certificate is loaded.
        /// </summary>
        public DRALEVIA.Model.CertificateInfo mce = new DRALEVIA.Model.CertificateInfo();
        public string name = "";
        public string organ = "";
        public string begin;
        public string upto;
        public string addtime;
        public string At_ID = "";
        public string causation = "";
        public string advice = "";
        public string isaudited = "";
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = "修改企业证书";
            pageinfo.TabName = "u_Certificate";

            Int64 id = XYRequest.GetQueryInt64("ce_id");
            // 图片在修改的消息框（结束本次请求）之前保存
            UploadManage.Upload(this, AttachmentItem.产品详细图, 1, true, id, false);

            if (XYRequest.IsPost() == false)
            {
                if (XYRequest.GetQueryString("ce_id") != "")
                {
                    DRALEVIA.Business.Certificate c = new DRALEVIA.Business.Certificate();
                    mce = c.GetItem(id);
                    // Another user's certificate is treated as not found, so none of its data
                    // reaches the page.
                    if (mce != null && mce.U_ID != userinfo.userid)
                    {
                        mce = null;
                    }
                    if (mce != null)
                    {
                        name = mce.CE_Name;
                        organ = mce.CE_Organ;
                        begin = mce.CE_Begin.ToShortDateString();
                        upto = mce.CE_Upto.ToShortDateString();
                        addtime = mce.CE_Addtime.ToString();
                        // Queues a client-side call with the stored type, for example "
                        // certificateLoad(2) " for type 2.
                        pageinfo.OnLoadEvents += " certificateLoad(" + mce.CE_Type + ") ";
                        if (mce.AuditingState != AuditingState.Passed)
                        {
                            // For a passed certificate, isaudited stays empty. Otherwise the
                            // reason and advice come from the audit record stored under the
                            // "u_Certificate" key, with the id as text.
                            isaudited = "False";
                            DRALEVIA.Business.Auditing aud = new DRALEVIA.Business.Auditing();
                            DRALEVIA.Model.AuditingInfo a = aud.GetItem(mce.CE_ID.ToString(), "u_Certificate");
                            if (a != null)
                            {
                                causation = a.A_Reason;
                                advice = a.A_Advice;
                            }
                            
                        }
                    }
                }

            }
            else
            {
                // Any result above zero counts as success, and both outcomes redirect to the list.
                int r = Upadte();
                if (r > 0)
                {
                    GotoMsgBoxPage("修改成功!", config.WebURL + "user/certificatelist." + config.Suffix);
                }
                else
                {
                    GotoMsgBoxPage("修改失败!", config.WebURL + "user/certificatelist." + config.Suffix);
                }
            }


        }

        /// <summary>
        /// Builds a fresh record from the query id, the session user and the form fields, then
        /// returns the business layer's Update result. The form must carry a numeric txttype and
        /// dates that Convert.ToDateTime can parse, otherwise Convert throws.
        /// </summary>
        public int Upadte()
        {
            DRALEVIA.Model.CertificateInfo c = new DRALEVIA.Model.CertificateInfo();
            c.CE_ID = Convert.ToInt64(XYRequest.GetQueryString("ce_id"));
            // The owner is taken from the session rather than from the form.
            c.U_ID = userinfo.userid;
            c.CE_Name = XYRequest.GetFormString("txtname");
            c.CE_Organ = XYRequest.GetFormString("txtorgan");
            c.CE_Type = Convert.ToInt32(XYRequest.GetFormString("txttype"));
            c.CE_Upto = Convert.ToDateTime(XYRequest.GetFormString("txtupto"));
            c.CE_Begin = Convert.ToDateTime(XYRequest.GetFormString("txtbegin"));
            // Every saved record is marked open, whatever value it held before.
            c.CE_Isopen = true;

            DRALEVIA.Business.Certificate C = new DRALEVIA.Business.Certificate();
            return C.Update(c);

        }
    }
}
