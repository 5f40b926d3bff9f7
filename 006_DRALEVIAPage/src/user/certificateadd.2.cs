/*
 * Handles a logged-in user's form for adding a certificate. OnLoad runs the upload handling with
 * an id of 0, then on a POST calls Insert. Insert copies the form fields into a CertificateInfo,
 * stores it through Certificate.Insert and returns the new id through its ref parameter. A
 * positive id leads to a second upload call with that id and then a redirect to the certificate
 * list. Any other result shows a failure message box that points back to this page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using DRALEVIA.Configuration;
using DRALEVIA.Label_XHTML;
using DRALEVIA.Template;
using DRALEVIA.Web;
using DRALEVIA.Cache;
using DRALEVIA.Core;
using DRALEVIA.Business;
using DRALEVIA.Model;
using DRALEVIA.Page.Upload;

namespace DRALEVIA.Page.user
{
    /// <summary>
    /// 添加新证件
    /// </summary>
    public class certificateadd : UserBasePage
    {
        /// <summary>
        /// 页面装载时触发
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            pageinfo.OnLoadEvents = "basicinfo();";
            long userid = userinfo.userid;
            // This runs on every request, GET or POST, before any certificate id exists, so it
            // passes 0 as the item id.
            UploadManage.Upload(this, AttachmentItem.Userinfopic, 1, true, 0, false);
            long infoid = 0;
            if (XYRequest.IsPost())
            {
                // infoid starts at 0 and stays 0 unless Insert writes back a new id, so only a
                // value above 0 counts as success.
                Insert(userid, ref infoid);
                if (infoid > 0)
                {
                    // Repeats the upload call with the new certificate id in place of the 0 used
                    // above.
                    UploadManage.Upload(this, AttachmentItem.Userinfopic, 1, true, infoid, false);
                    GotoPage(config.WebURL + "user/certificatelist." + config.Suffix);
                }
                else
                {
                    GotoMsgBoxPage("添加失败!", config.WebURL + "user/certificateadd." + config.Suffix);
                }

            }
        }

        /// <summary>
        /// 插入新信息
        /// </summary>
        public void Insert(long U_ID, ref long infoID)
        {
            DRALEVIA.Model.UserInfo userinfo = new DRALEVIA.Model.UserInfo();

            DRALEVIA.Business.UserInfo nuserinfo = new DRALEVIA.Business.UserInfo();


            userinfo = nuserinfo.GetItem(U_ID);
            long certificateid;
            CertificateInfo citem = new CertificateInfo();
            citem.U_ID = U_ID;
            citem.CE_Name = XYRequest.GetFormString("txtname");  //证书全称
            citem.CE_Organ = XYRequest.GetFormString("txtorgan"); //发证机构
            citem.CE_Type = Convert.ToInt32(XYRequest.GetFormString("txttype"));
            try
            {
                // If the posted text cannot be parsed, Convert.ToDateTime throws and the catch
                // uses the current time instead.
                citem.CE_Upto = Convert.ToDateTime(XYRequest.GetFormString("txtupto"));
            }
            catch
            {
                citem.CE_Upto = DateTime.Now.ToLocalTime();
            }
            try
            {
                citem.CE_Begin = Convert.ToDateTime(XYRequest.GetFormString("txtbegin"));//证书开始时间
            }
            catch
            {
                citem.CE_Begin = DateTime.Now.ToLocalTime();
            }
            // Every certificate added through this page is marked open.
            citem.CE_Isopen = true;

            Certificate cert = new Certificate();
            cert.Insert(citem, out certificateid);
            // Copies the id that Certificate.Insert wrote out into the caller's ref variable,
            // which OnLoad then checks for a value above 0.
            infoID = certificateid;

        }
    }
}
