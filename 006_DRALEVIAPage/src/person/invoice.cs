/*
 * Lets the signed-in user request an invoice. A GET prefills the contact name, address and
 * postcode from the session user. A POST reads the form into a UserInvoiceInfo tied to the session
 * user id and inserts it through UserInvoice. It then sets the pageinfo message-box fields, which
 * send the user to person/index on success or back to this form on failure.
 */
using System;
using System.Web;
using DRALEVIA.Business;
using DRALEVIA.Core;
using DRALEVIA.Page;
using DRALEVIA.Template;
using DRALEVIA.Configuration;

namespace DRALEVIA.Page.person
{
    public class invoice : PersonBasePage
    {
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
                UserInvoice userinvoice = new UserInvoice();
                DRALEVIA.Model.UserInvoiceInfo userinvoiceinfo = new DRALEVIA.Model.UserInvoiceInfo();
                userinvoiceinfo.I_Address = XYRequest.GetFormString("I_Address");
                userinvoiceinfo.I_Name = XYRequest.GetFormString("I_Name");
                userinvoiceinfo.I_PostCode = XYRequest.GetFormString("I_PostCode");
                // Convert.ToDecimal throws FormatException for non-numeric text such as "abc", so
                // a bad amount stops the request before any insert.
                userinvoiceinfo.I_Money = Convert.ToDecimal(XYRequest.GetFormString("I_Money"));
                userinvoiceinfo.I_Content = XYRequest.GetFormString("I_Content");
                userinvoiceinfo.I_Product = XYRequest.GetFormString("I_Product");
                userinvoiceinfo.I_Title = XYRequest.GetFormString("I_Title");
                userinvoiceinfo.U_ID = userinfo.userid;
                int i = 0;
                i = userinvoice.Insert(userinvoiceinfo);
                // An Insert result of zero or more counts as success; only a negative value takes
                // the failure branch.
                if (i >= 0)
                {
                    // PageError is 1 in both branches, so the message text and URL carry the
                    // outcome.
                    pageinfo.PageError = 1;

                    pageinfo.MsgboxText = "申请成功！\n 系统会在5秒后自动跳转到指定页面！";

                    pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "person/index." + config.Suffix + "\"> ";

                    pageinfo.MsgboxURL = "" + config.WebURL + "person/index." + config.Suffix + "";
                }
                else
                {
                    pageinfo.PageError = 1;
                    pageinfo.MsgboxText = "申请失败！";
                    pageinfo.MsgboxURL = "" + config.WebURL + "person/invoice." + config.Suffix + "";
                }
            }
        }
    }
}
