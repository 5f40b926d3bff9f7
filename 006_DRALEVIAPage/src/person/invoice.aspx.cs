/*
 * Shows the invoice request form in the personal area and saves a submitted request. On a non-post
 * request it prefills the contact fields from the signed-in user's record. On a post it builds a
 * UserInvoiceInfo from the form, inserts it through UserInvoice, and sets the message box and
 * redirect according to the result. It reads the userinfo, pageinfo and config members after
 * base.OnLoad has run.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DRALEVIA.Template;
using DRALEVIA.Core;
using DRALEVIA.Business;
using DRALEVIA.Model;
using DRALEVIA.Configuration;

namespace DRALEVIA.Page.person
{
    public class invoice : PersonBasePage
    {
        /// <summary>
        /// These fields are set only on a non-post request and stay empty after a post.
        /// </summary>
        public string linkman = "";
        public string area = "";
        public string post = "";
        public string ui_name = "";

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e); 
            pageinfo.PageTitle = "申请发票";

            pageinfo.OnLoadEvents = "";
            if (!XYRequest.IsPost())
            {
                linkman = userinfo.realname;
                area = userinfo.address;
                post = userinfo.zipcode;
            }
            else
            {
                UserInvoice bll = new UserInvoice();
                UserInvoiceInfo model = new UserInvoiceInfo();
                model.I_Address = XYRequest.GetFormString("I_Address");
                model.I_Name = XYRequest.GetFormString("I_Name");
                model.I_PostCode = XYRequest.GetFormString("I_PostCode");
                // Input that is not a number, such as "abc", makes Convert.ToDecimal throw, so the
                // insert is never reached.
                model.I_Money = Convert.ToDecimal(XYRequest.GetFormString("I_Money"));
                model.I_Content = XYRequest.GetFormString("I_Content");
                model.I_Product = XYRequest.GetFormString("I_Product");
                model.I_Title = XYRequest.GetFormString("I_Title");
                // The owner comes from the signed-in user rather than from the form.
                model.U_ID = userinfo.userid;
                int isok = 0;
                isok = bll.Insert(model);
                // Any result of zero or more counts as success, and only a negative result reports
                // failure.
                if (isok >= 0)
                {
                    pageinfo.PageError = 1;
                    pageinfo.MsgboxText = "申请成功！\n 系统会在5秒后自动跳转到指定页面！";
                    // The refresh target is built from WebURL and Suffix, so a Suffix of "aspx"
                    // gives WebURL + "person/index.aspx".
                    pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "person/index." + config.Suffix + "\"> ";
                    pageinfo.MsgboxURL = "" + config.WebURL + "person/index." + config.Suffix + "";
                }
                else
                {

                    pageinfo.PageError = 1;
                    pageinfo.MsgboxText = "申请失败！";
                    // On failure the user is sent back to this page, with no automatic refresh
                    // added.
                    pageinfo.MsgboxURL = "" + config.WebURL + "person/invoice." + config.Suffix + "";
                }
            }
        }
    }
}
