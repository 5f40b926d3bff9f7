/*
 * Lets a logged-in member edit one of their certificates, chosen by the ce_id query string. On GET
 * it loads the certificate and, only if it belongs to the current user, copies its fields into
 * public strings for the template. It also adds a certificateLoad call to the page's load events
 * and fetches the matching audit status, reason and advice. On POST, Upadte writes the form values
 * back through Certificate.Update and sets a message box with a 2-second meta refresh to the
 * certificate list. In both cases UploadManage then handles certificate attachments keyed by
 * ce_id.
 */
using System;
using System.Web;
using System.Data;

using DRALEVIA.Template;
using DRALEVIA.Core;
using DRALEVIA.Model;
using DRALEVIA.Business;
using DRALEVIA.Page.Upload;
using DRALEVIA.Label;
namespace DRALEVIA.Page.user
{
    public partial class certificateinfo : UserBasePage
    {
        #region
        /// <summary>
        /// Left as an empty CertificateInfo when ce_id is absent or the record belongs to another
        /// user, so the template never reads a null object.
        /// </summary>
        public CertificateInfo mce = new CertificateInfo();
        public string name = "";
        public string organ = "";
        /// <summary>
        /// begin, upto and addtime stay null unless an owned certificate was loaded.
        /// </summary>
        public string begin;
        public string upto;
        public string addtime;
        public string At_ID = "";
        public string causation = "";//审核不通过原因
        public string advice = "";//审核意见
        public string isaudited = "";//是否被审核过
        #endregion

        #region OnLoad 事件处理方法
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = "修改企业证书";
            pageinfo.TabName = "u_Certificate";
            // Parsed with MyConvert for the upload call; the GET path and Upadte parse the same
            // query value again with Convert.ToInt64.
            long ce_id = MyConvert.GetInt64(XYRequest.GetQueryString("ce_id"));
            //显示修改信息
            if (!XYRequest.IsPost())
            {
                if (XYRequest.GetQueryString("ce_id") != "")
                {
                    Certificate certificate = new Certificate();
                    CertificateInfo found = certificate.GetItem(Convert.ToInt64(XYRequest.GetQueryString("ce_id")));
                    // Ownership check: a certificate whose U_ID differs from the logged-in user is
                    // treated as not found.
                    if (found != null && found.U_ID == this.userinfo.userid)
                    {
                        mce = found;
                        name = mce.CE_Name;
                        organ = mce.CE_Organ;
                        begin = mce.CE_Begin.ToShortDateString();
                        upto = mce.CE_Upto.ToShortDateString();
                        addtime = mce.CE_Addtime.ToString();
                        // Appends a client call with the certificate type, e.g. type 2 adds "
                        // certificateLoad(2) " to whatever load events are already there.
                        pageinfo.OnLoadEvents = pageinfo.OnLoadEvents + " certificateLoad(" + mce.CE_Type + ") ";

                        // Audit records are looked up by the certificate id as text under the
                        // "u_Certificate" key; when none exists, the three audit strings stay
                        // empty.
                        AuditingInfo item = new Business.Auditing().GetItem(mce.CE_ID.ToString(), "u_Certificate");
                        if (item != null)
                        {
                            isaudited = item.A_IsAudited.ToString();
                            causation = item.A_Reason;//审核不通过原因
                            advice = item.A_Advice;//审核意见
                        }
                    }
                }

            }
            else
            {
                Upadte();
            }
            
            // Runs after both the GET and the POST branches.
            UploadManage.Upload(this, AttachmentItem.CertificateInfo, 1, true, ce_id);
        }
        #endregion

        #region 自定义方法
        /// <summary>
        /// 修改方法
        /// </summary>
        public void Upadte()
        {
            // The record is built fresh from the form, so CE_Addtime is not set here and CE_Isopen
            // is always true.
            CertificateInfo certificateinfo = new CertificateInfo();
            certificateinfo.CE_ID = Convert.ToInt64(XYRequest.GetQueryString("ce_id"));
            certificateinfo.U_ID = this.userinfo.userid;
            certificateinfo.CE_Name = XYRequest.GetFormString("txtname");
            certificateinfo.CE_Organ = XYRequest.GetFormString("txtorgan");
            // Convert.ToInt32 and Convert.ToDateTime throw FormatException on text that is not a
            // number or date, so a bad field ends the request before Update runs.
            certificateinfo.CE_Type = Convert.ToInt32(XYRequest.GetFormString("txttype"));
            certificateinfo.CE_Upto = Convert.ToDateTime(XYRequest.GetFormString("txtupto"));
            certificateinfo.CE_Begin = Convert.ToDateTime(XYRequest.GetFormString("txtbegin"));
            certificateinfo.CE_Isopen = true;
            Certificate Ite = new Certificate();
            // A positive return counts as success. Both branches set PageError to 1 to show the
            // message box and redirect to the list; only the text differs.
            int rev = Ite.Update(certificateinfo);
            if (rev > 0)
            {

                pageinfo.PageError = 1;
                pageinfo.MsgboxText = "<a href=\"" + config.WebURL + "user/certificatelist." + config.Suffix + "\">添加成功，2秒钟自动跳转如果没有跳转请点此处！</a>";
                pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "user/certificatelist." + config.Suffix + "\"> ";
            }
            else
            {
                pageinfo.PageError = 1;
                pageinfo.MsgboxText = "<a href=\"" + config.WebURL + "user/certificatelist." + config.Suffix + "\">修改失败，2秒钟自动跳转如果没有跳转请点此处！</a>";
                pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "user/certificatelist." + config.Suffix + "\"> ";
            }


        }
        #endregion
    }
}
