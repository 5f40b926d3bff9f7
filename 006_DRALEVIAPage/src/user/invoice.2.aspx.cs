/*
 * Takes an invoice request from the signed-in user. On a post OnLoad copies the form fields into a
 * UserInvoiceInfo, sets its user id and an I_IsFlag of 1, and inserts it through UserInvoice. A
 * result of zero or more goes to the invoice list and a negative one to a failure message. A plain
 * GET only sets the title and load script.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DRALEVIA.Configuration;
using DRALEVIA.Model;
using DRALEVIA.Business;
using DRALEVIA.Core;

namespace DRALEVIA.Page.user
{
    public class invoice : UserBasePage
    {
        #region
        public string linkman = "";
        public string area = "";
        public string post = "";
        #endregion

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = "申请发票";
            pageinfo.OnLoadEvents = "financeinfo();";
            if (XYRequest.IsPost())
            {

                UserInvoice send = new UserInvoice();
                UserInvoiceInfo info = new UserInvoiceInfo();
                info.I_Address = XYRequest.GetFormString("I_Address");
                info.I_Name = XYRequest.GetFormString("I_Name");
                info.I_PostCode = XYRequest.GetFormString("I_PostCode");
                // Convert.ToDecimal throws if I_Money is empty or not a number, so the amount must
                // arrive as a number such as 150.00.
                info.I_Money = Convert.ToDecimal(XYRequest.GetFormString("I_Money"));
                info.I_Content = XYRequest.GetFormString("I_Content");
                info.I_Product = XYRequest.GetFormString("I_Product");
                info.I_Title = XYRequest.GetFormString("I_Title");
                info.U_ID = this.userinfo.userid;
                info.I_IsFlag = 1;
                int result = send.Insert(info);

                if (result >= 0)
                {
                    this.GotoPage(""+ config.WebURL +"user/invoicelist." + config.Suffix);
                }
                else
                {
                    this.GotoMsgBoxPage("申请失败！", "" + config.WebURL + "user/invoice." + config.Suffix + "");
                }
            }
        }
    }
}
