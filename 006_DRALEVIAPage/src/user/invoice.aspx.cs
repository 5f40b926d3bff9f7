/*
 * Handles the invoice request form. On a post it copies the form fields into a UserInvoiceInfo
 * tied to the current user, inserts it through UserInvoice, and fills the pageinfo message-box
 * fields for success or failure. A GET only sets the page title and the onload script.
 */
using System;
using DRALEVIA.Business;
using DRALEVIA.Core;
using DRALEVIA.Model;

namespace DRALEVIA.Page.user
{
    public partial class invoice : UserBasePage
    {
        public invoice()
        {
        }

        public string linkman = "";
        public string area = "";
        public string post = "";
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.pageinfo.PageTitle = "申请发票";
            this.pageinfo.OnLoadEvents = "financeinfo();";
            if (XYRequest.IsPost())
            {
                UserInvoice bll = new UserInvoice();
                UserInvoiceInfo Forminfo = new UserInvoiceInfo();
                Forminfo.I_Address = XYRequest.GetFormString("I_Address");
                Forminfo.I_Name = XYRequest.GetFormString("I_Name");
                Forminfo.I_PostCode = XYRequest.GetFormString("I_PostCode");
                // The amount is parsed with Convert.ToDecimal, so a non-numeric value throws a
                // FormatException before anything is inserted; for example, 12.50 becomes 12.50m
                // under a culture that uses a dot separator.
                Forminfo.I_Money = Convert.ToDecimal(XYRequest.GetFormString("I_Money"));
                Forminfo.I_Content = XYRequest.GetFormString("I_Content");
                Forminfo.I_Product = XYRequest.GetFormString("I_Product");
                Forminfo.I_Title = XYRequest.GetFormString("I_Title");
                Forminfo.U_ID = this.userinfo.userid;
                // New requests are stored with I_IsFlag set to 1.
                Forminfo.I_IsFlag = 1;

                int cont = 0;
                cont = bll.Insert(Forminfo);
                // A non-negative result from Insert counts as success and refreshes to the user
                // index after 2 seconds. Failure points the message box back at this form and adds
                // no meta refresh.
                if (cont >= 0)
                {
                    this.pageinfo.PageError = 1;
                    this.pageinfo.MsgboxText = "申请成功！\n 系统会在2秒后自动跳转到指定页面！";
                    this.pageinfo.Meta = this.pageinfo.Meta + "<meta http-equiv=refresh content=\"2; url=" +
                                         this.config.WebURL + "user/index." + this.config.Suffix + "\"> ";
                    this.pageinfo.MsgboxURL = "" + this.config.WebURL + "user/index." + this.config.Suffix + "";
                }
                else
                {
                    this.pageinfo.PageError = 1;
                    this.pageinfo.MsgboxText = "申请失败！";
                    this.pageinfo.MsgboxURL = "" + this.config.WebURL + "user/invoice." + this.config.Suffix + "";
                }
            }
        }
    }
}
