/*
 * Handles account top-up for a logged-in user. A GET checks that online payment is switched on and
 * reads which of the three gateways are enabled into flags for the page. A POST reads the amount
 * and the chosen gateway and hands the user off to that gateway. Alipay is reached by redirecting
 * to a generated URL, while ChinaBank and 99Bill return markup that is written straight into the
 * response before it is ended. Each gateway request gets a fresh GUID as its order number and the
 * same paymentreturn page as its return address, told apart by the tool query value.
 */
using System;
using System.Data;
using System.Web;
using DRALEVIA.Core;
using DRALEVIA.Business;
using DRALEVIA.Configuration;
using DRALEVIA.Plugin.Payment;
using DRALEVIA.Template;


namespace DRALEVIA.Page.user
{
	/// <summary>
    /// 账户充值页面
	/// </summary>
	public class accountrecharge : UserBasePage
	{
		/// <summary>
		/// These three flags are filled from the payment configuration only on a non-POST request;
		/// on a POST they keep their default false.
		/// </summary>
		protected bool isalipay;
		protected bool ischinabank;
		protected bool is99bill;

		public accountrecharge()
		{
			
		}
		
		#region PageLoad和Init	
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if(!DRALEVIA.Core.XYRequest.IsPost())
			{
				// Runs before the gateway flags are read; when online payment is off it sends the
				// user to a message box that points back to the user index page.
				IsOnlinePayment();//检查是否开通在线支付
				isalipay = DRALEVIA.Configuration.Payment.Instance.AlipayInfo.IsEnabled;//支付宝是否有效
                ischinabank = DRALEVIA.Configuration.Payment.Instance.ChinaBankInfo.IsEnabled;//网银在线是否有效
                is99bill = DRALEVIA.Configuration.Payment.Instance.__99BillInfo.IsEnabled;//快钱是否有效
			}
			else
			{
				Payment();
			}
		}
		#endregion

		#region 检查是否开通在线支付
		/// <summary>
		/// 检查是否开通在线支付,如果没有开通不能在线充值，跳转到其他页面
		/// </summary>
		private void IsOnlinePayment()
		{
			if(!pageinfo.IsOnlinePayment)
			{
				GotoMsgBoxPage("未开通在线支付功能，暂不能在线充值！" , config.WebURL + "user/index." + config.Suffix);
			}
		}
		#endregion

		#region Payment方法
		/// <summary>
		/// 支付方式
		/// </summary>
		private void Payment()
		{
			string txtAmount = XYRequest.GetFormString("txtAmount");
			decimal amount = MyConvert.GetDecimal(txtAmount);

			string paymentTools = XYRequest.GetFormString("paymentTools");

			// Zero and negative amounts are rejected before any gateway is chosen.
			if(amount <= 0)
			{
				GotoMsgBoxPage("请输入充值金额且充值金额必须为整数！" , config.WebURL + "user/accountrecharge." + config.suffix);
				return;
			}

			if(paymentTools.Equals(""))
			{
				GotoMsgBoxPage("请选择一种支付工具！" , config.WebURL + "user/accountrecharge." + config.suffix);
				return;
			}

			string submitForm = "";
			// The gateway branches are separate ifs, not else-ifs; a paymentTools value matching
			// none of them leaves the method without output.
			if(paymentTools.Equals("alipay"))
			{
				Guid orderNumberg = System.Guid.NewGuid();
				submitForm = Alipay.CreateUrl(orderNumberg.ToString(),
					"会员充值",
					config.WebName + ",会员现金帐户充值" + txtAmount + "",
					"1",
					amount + "",
					"",
					config.WebURL + "user/paymentreturn." + config.suffix + "?tool=alipay",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"1");
				HttpContext.Current.Response.Redirect(submitForm);
			}
			
			if(paymentTools.Equals("chinabank"))
			{
				Guid orderNumberg = System.Guid.NewGuid();
				submitForm = ChinaBank.CreateUrl(orderNumberg.ToString()//订单号
					,amount + ""//金额
					,"CNY"//RMB
					,config.WebURL + "user/paymentreturn." + config.suffix + "?tool=chinabank"//返回的网址
					,""//备注
					,"");//自定义域
				
				// The ChinaBank result is written out as page content instead of being redirected
				// to, and Response.End stops further page processing.
				HttpContext.Current.Response.Write(submitForm);
				HttpContext.Current.Response.End();
			}

			if(paymentTools.Equals("99bill"))
			{
				// 99Bill takes the amount in hundredths of the currency unit: the decimal is
				// multiplied by 100 and rounded half away from zero, so 12.345 becomes 1234.5 and
				// then 1235.
				submitForm = _99Bill.CreateUrl(config.WebURL + "user/paymentreturn." + config.suffix + "?tool=99bill"
					,this.userinfo.loginname
					,this.userinfo.email
					,System.Guid.NewGuid().ToString()
					,((long)Math.Round(amount*100, MidpointRounding.AwayFromZero)) + ""
					,"Acount Payment"
					,"1"
					,""
					,"");
				
				HttpContext.Current.Response.Write(submitForm);
				HttpContext.Current.Response.End();
			}
		}
		#endregion
	}
}
