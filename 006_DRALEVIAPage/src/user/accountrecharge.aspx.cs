/*
 * Lets a member top up a cash account through an online payment gateway. A plain request first
 * sends the member away to a message page if online payment is turned off. It then sets one flag
 * for each of the Alipay, ChinaBank and 99bill gateways so the template can offer only the enabled
 * ones. A post reads the amount and the chosen tool, checks both, and hands off to that gateway
 * with a new Guid as the order number. Every gateway gets a return address on user/paymentreturn
 * whose "tool" query value names the gateway.
 */
using System;
using DRALEVIA.Business;
using DRALEVIA.Model;
using DRALEVIA.Template;
using System.Web.UI.WebControls;
using DRALEVIA.Configuration;
using DRALEVIA.Core;
using System.Web;
using DRALEVIA.Plugin.Payment;

namespace DRALEVIA.Page.user
{
    /// <summary>
    /// 会员现金帐户充值
    /// </summary>
    public class accountrecharge : UserBasePage
    {
        /// <summary>
        /// These three flags are filled only on non-post requests and read the IsEnabled setting of
        /// the matching gateway.
        /// </summary>
        protected bool isalipay;
        protected bool ischinabank;
        protected bool is99bill;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (!XYRequest.IsPost())
            {
                // Runs before the flags are read. When the site has online payment turned off,
                // GotoMsgBoxPage is called with a link back to the member index.
                IsOnlinePayment();

                //支付宝接口是否已经开启
                isalipay = DRALEVIA.Configuration.Payment.Instance.AlipayInfo.IsEnabled;
                //银联接口是否已经开启
                ischinabank = DRALEVIA.Configuration.Payment.Instance.ChinaBankInfo.IsEnabled;
                //快钱99bill接口是否已经开启
                is99bill = DRALEVIA.Configuration.Payment.Instance.__99BillInfo.IsEnabled;
            }
            else
            {
                this.Payment();
            }
        }

        private void IsOnlinePayment()
        {
            if (!this.pageinfo.IsOnlinePayment)
            {
                GotoMsgBoxPage("未开通在线支付功能，暂不能在线充值！", this.config.WebURL + "user/index." + this.config.Suffix);
            }
        }


        private void Payment()
        {
            //支付金额
            string num = XYRequest.GetFormString("txtAmount");
            // Only amounts above zero pass the check below; for example "0" or "-5" send the
            // member back to this page with a message.
            decimal amount = MyConvert.GetDecimal(num);//支付金额

            //支付工具
            string Tool = XYRequest.GetFormString("paymentTools");
            if (amount <= 0)
            {
                GotoMsgBoxPage("请输入充值金额且充值金额必须为整数！", this.config.WebURL + "user/accountrecharge."+this.config.suffix);
                return;
            }
            if (Tool.Equals(""))
            {
                GotoMsgBoxPage("请选择一种支付工具！", this.config.WebURL + "user/accountrecharge." + this.config.suffix);
                return;
            }

            string URl = "";
            // The tool is compared to three literal names. Any other value matches no branch, so
            // the method ends without any gateway output.
            if (Tool.Equals("alipay"))
            {
                Guid blid = Guid.NewGuid();

                // The description text uses the raw typed amount (num), while the amount argument
                // uses the parsed decimal. The return address ends in ?tool=alipay so the return
                // page can tell the gateways apart.
                URl = Alipay.CreateUrl(blid.ToString(),
                                   "会员充值",
                                   this.config.WebName + ",会员现金帐户充值" + num + "元",
                                   "1",
                                   amount + "",
                                   "",
                                   config.WebURL + "user/paymentreturn." + this.config.suffix + "?tool=alipay",
                                   "", "", "", "", "", "", "", "1");

                // Response.Redirect(string) ends the response, so the checks for the other tools
                // below are not reached.
                HttpContext.Current.Response.Redirect(URl);
            }
            if (Tool.Equals("chinabank"))
            {
                Guid blid = Guid.NewGuid();

                URl = ChinaBank.CreateUrl(
                                   blid.ToString(),
                                   amount + "",
                                   "CNY",
                                   config.WebURL + "user/paymentreturn." + this.config.suffix + "?tool=chinabank",
                                   "",
                                   "");

                // Unlike Alipay, the ChinaBank result is written into the response body. End then
                // stops the page so no template output follows it.
                HttpContext.Current.Response.Write(URl);
                HttpContext.Current.Response.End();
            }

            if (Tool.Equals("99bill"))
            {
                // 99bill receives the amount in hundredths, rounded away from zero. For example
                // 12.345 becomes 1234.5 and then 1235, and 10 becomes 1000. The member's login
                // name and email are passed along with it.
                URl = _99Bill.CreateUrl(
                                   this.config.WebURL + "user/paymentreturn." + this.config.suffix + "?tool=99bill",
                                   this.userinfo.loginname,
                                   this.userinfo.email,
                                   Guid.NewGuid().ToString(),
                                   ((long)Math.Round(amount * 100, MidpointRounding.AwayFromZero)) + "",
                                   "Acount Payment",
                                   "1",
                                   "",
                                   "");

                HttpContext.Current.Response.Write(URl);
                HttpContext.Current.Response.End();
            }
        }
    }
}
