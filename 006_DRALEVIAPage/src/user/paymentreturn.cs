/*
 * Handles the return from an online payment gateway and, once the gateway's answer checks out,
 * credits the paid amount to the signed-in user's balance. OnLoad picks one handler from the
 * "tool" query value: Alipay, ChinaBank or 99Bill. Alipay is checked through its plugin; the other
 * two recompute an MD5 over the returned fields plus the merchant key and compare it with the
 * signature sent back. A verified payment goes to InputAccount, which records the deposit and
 * raises the balance, and its PayResult chooses the message kept in result. Get_Http is a
 * standalone helper that fetches a URL as text.
 */
using System;
using System.Text;
using DRALEVIA.Core;
using DRALEVIA.Template;
using DRALEVIA.Business;
using DRALEVIA.Model;
using DRALEVIA.Label;
using DRALEVIA.Plugin.Payment;
using DRALEVIA.Configuration;
namespace DRALEVIA.Page.user
{
    public class paymentreturn : UserBasePage
    {
        /// <summary>
        /// Starts empty, so an unrecognised tool, or a ChinaBank reply with a valid signature but a
        /// status other than "20", leaves nothing to show.
        /// </summary>
        protected string result = "";
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Trim and ToLower let values such as "ALIPAY" or "alipay " match the lower-case names
            // below.
            string tool = XYRequest.GetQueryString("tool").Trim().ToLower();
            // The three checks are separate ifs, but the names differ, so at most one handler runs
            // per request.
            if (tool.Equals("alipay"))
            {
                this.ProcessAlipay();
            }
            if (tool.Equals("chinabank"))
            {
                this.ProcessChinabank();
            }
            if (tool.Equals("99bill"))
            {
                this.Process99Bill();
            }
        }

        private void ProcessAlipay()
        {
            // The amount and order number are read only after the plugin's check of the returned
            // request passes.
            if (Plugin.Payment.Alipay.CheckPayResult())
            {
                string showmoney = XYRequest.GetQueryString("total_fee");
                // The gateway's out_trade_no is stored as the order ID, which lets InputAccount
                // report a repeated return as OrderError.
                PayResult returncord = InputAccount(MyConvert.GetDecimal(showmoney), XYRequest.GetQueryString("out_trade_no"), "Alipay");
                if (returncord == PayResult.Success)
                {
                    this.result = "支付成功，支付金额：" + showmoney;
                }
                else if (returncord == PayResult.PalSuccess)
                {
                    this.result = "在线支付成功，充值失败，请联系管理员进行充值！支付金额：" + showmoney;
                }
                else if (returncord == PayResult.OrderError)
                {
                    this.result = "您选择的订单已经处理过！";
                }
            }
            else
            {
                // The gateway's body text is HTML-encoded because result is page markup, as the
                // <br/> tags show.
                this.result = "支付失败！<br/><br/>" + System.Web.HttpUtility.HtmlEncode(XYRequest.GetQueryString("body"));
            }
        }
        /// <summary>
        /// Unlike the other two handlers, this one reads its fields from the posted form, not the
        /// query string.
        /// </summary>
        private void ProcessChinabank()
        {
            string key = Configuration.Payment.Instance.ChinaBankInfo.Key;
            string v_oid = XYRequest.GetFormString("v_oid");
            string v_pstatus = XYRequest.GetFormString("v_pstatus");
            string v_pstring = XYRequest.GetFormString("v_pstring");
            string v_pmode = XYRequest.GetFormString("v_pmode");
            string v_md5str = XYRequest.GetFormString("v_md5str");
            string v_amount = XYRequest.GetFormString("v_amount");
            string v_moneytype = XYRequest.GetFormString("v_moneytype");
            string remark1 = XYRequest.GetFormString("remark1");
            string remark2 = XYRequest.GetFormString("remark2");
            // Only v_oid, v_pstatus, v_amount and v_moneytype are signed, joined with no
            // separators and followed by the key. v_pstring, v_pmode and the remarks are read but
            // not checked. The == comparison at the next step is case-sensitive, so GetMD5 must
            // produce the same letter case as the gateway.
            string text = v_oid + v_pstatus + v_amount + v_moneytype + key;
            text = ChinaBank.GetMD5(text);
            if (text == v_md5str)
            {
                // Only status "20" credits the account. Any other status with a valid signature
                // sets no message.
                if (v_pstatus.Equals("20"))
                {
                    PayResult res = InputAccount(MyConvert.GetDecimal(v_amount), v_oid, "Chinabank");
                    if (res == PayResult.Success)
                    {
                        this.result = "支付成功，支付金额：" + v_amount;
                    }
                    else if (res == PayResult.PalSuccess)
                    {
                        this.result = "在线支付成功，充值失败，请联系管理员进行充值！支付金额：" + v_amount;
                    }
                    else if (res == PayResult.OrderError)
                    {
                        this.result = "您选择的订单已经处理过！";
                    }
                }
            }
            else
            {
                this.result = "支付失败！";
            }
        }

        private void Process99Bill()
        {
            // The merchant key is used only as the final "key" entry of the signature string.
            string key = Configuration.Payment.Instance.__99BillInfo.Merchant_Key;

            //获取人民币网关账户号
            string merchantAcctId = XYRequest.GetQueryString("merchantAcctId").Trim();
            //网关版本.固定值 "v2.0"
            string version = XYRequest.GetQueryString("version").Trim();
            //语言种类.固定选择值."1"代表中文；"2"代表英文
            string language = XYRequest.GetQueryString("language").Trim();
            //签名类型 . 固定值"1",代表MD5签名方式
            string signType = XYRequest.GetQueryString("signType").Trim();
            //支付方式.固定选择值: "10"、"11"、"12",分别代表:人民币网关支付，快钱神州行支付，线下汇款
            string payType = XYRequest.GetQueryString("payType").Trim();
            //银行代码
            string bankId = XYRequest.GetQueryString("bankId").Trim();
            //商户订单号，50字符以内，由字母、数字或[-_.]组成
            string orderId = XYRequest.GetQueryString("orderId").Trim();
            //商户订单时间
            string orderTime = XYRequest.GetQueryString("orderTime").Trim();
            //订单金额
            string orderAmount = XYRequest.GetQueryString("orderAmount").Trim();
            //快钱交易号，商户每一笔交易都会在快钱生成一个交易号。
            string dealId = XYRequest.GetQueryString("dealId").Trim();
            //银行交易号 ，快钱交易在银行支付时对应的交易号，如果不是通过银行卡支付，则为空
            string bankDealId = XYRequest.GetQueryString("bankDealId").Trim();
            //快钱交易时间
            string dealTime = XYRequest.GetQueryString("dealTime").Trim();
            //商户实际支付金额
            string payAmount = XYRequest.GetQueryString("payAmount").Trim();
            //费率
            string fee = XYRequest.GetQueryString("fee").Trim();
            //扩展字段1  商户可以传递自己需要的参数，支付完快钱会原值返回
            string ext1 = XYRequest.GetQueryString("ext1").Trim();
            //扩展字段2 商户可以传递自己需要的参数，支付完快钱会原值返回
            string ext2 = XYRequest.GetQueryString("ext2").Trim();
            //处理结果. 10代表 成功;11代表 失败
            string payResult = XYRequest.GetQueryString("payResult").Trim();

            //错误代码
            string errCode = XYRequest.GetQueryString("errCode").Trim();

            //快钱对账文件签名.该签名使用了和商户与快钱约定的key
            string signMsg = XYRequest.GetQueryString("signMsg").Trim();

            //对签名进行验证:
            //签名顺序按照参数名a到z的顺序排序，若遇到空值的参数，不参与签名串组装
            string signMsgVal = "";
            // The fields must be appended in exactly this order. Any other order gives a different
            // MD5, and every signature check then fails.
            signMsgVal = _99Bill.appendParam(signMsgVal, "merchantAcctId", merchantAcctId);
            signMsgVal = _99Bill.appendParam(signMsgVal, "version", version);
            signMsgVal = _99Bill.appendParam(signMsgVal, "language", language);
            signMsgVal = _99Bill.appendParam(signMsgVal, "signType", signType);
            signMsgVal = _99Bill.appendParam(signMsgVal, "payType", payType);
            signMsgVal = _99Bill.appendParam(signMsgVal, "bankId", bankId);
            signMsgVal = _99Bill.appendParam(signMsgVal, "orderId", orderId);
            signMsgVal = _99Bill.appendParam(signMsgVal, "orderTime", orderTime);
            signMsgVal = _99Bill.appendParam(signMsgVal, "orderAmount", orderAmount);
            signMsgVal = _99Bill.appendParam(signMsgVal, "dealId", dealId);
            signMsgVal = _99Bill.appendParam(signMsgVal, "bankDealId", bankDealId);
            signMsgVal = _99Bill.appendParam(signMsgVal, "dealTime", dealTime);
            signMsgVal = _99Bill.appendParam(signMsgVal, "payAmount", payAmount);
            signMsgVal = _99Bill.appendParam(signMsgVal, "fee", fee);
            signMsgVal = _99Bill.appendParam(signMsgVal, "ext1", ext1);
            signMsgVal = _99Bill.appendParam(signMsgVal, "ext2", ext2);
            signMsgVal = _99Bill.appendParam(signMsgVal, "payResult", payResult);
            signMsgVal = _99Bill.appendParam(signMsgVal, "errCode", errCode);
            signMsgVal = _99Bill.appendParam(signMsgVal, "key", key);
            string localSignMsg = _99Bill.GetMD5(signMsgVal); //获得MD5签名
            // Runs after the signature is computed, because the signature covers the raw value.
            // The amount is divided by 100, so "1050" becomes "10.5". orderAmount is left
            // unconverted.
            payAmount = (MyConvert.GetInt32(payAmount) / 100m) + "";
            // Both sides are upper-cased, so the hex digest matches regardless of letter case.
            if (localSignMsg.ToUpper().Equals(signMsg.ToUpper())) //验签成功
            {
                if (payResult.Equals("10"))
                {
                    PayResult res = InputAccount(MyConvert.GetDecimal(payAmount), orderId, "99Bill");
                    if (res == PayResult.Success)
                    {
                        this.result = "支付成功，支付金额：" + payAmount;
                    }
                    else if (res == PayResult.PalSuccess)
                    {
                        this.result = "在线支付成功，充值失败，请联系管理员进行充值！支付金额：" + payAmount;
                    }
                    else if (res == PayResult.OrderError)
                    {
                        this.result = "您选择的订单已经处理过！";
                    }
                }
                else
                {
                    this.result = "支付失败！";
                }
            }
            else
            {
                this.result = "支付失败，签名错误！";
            }
        }
        /// <summary>
        /// Sends a request to a_strUrl, with timeout in milliseconds, and decodes the reply with
        /// the system default encoding. Failures are not thrown. The method instead returns the
        /// exception message behind an error prefix, so callers must inspect the text to tell
        /// failure from content.
        /// </summary>
        public string Get_Http(string a_strUrl, int timeout)
        {
            string strResult;
            try
            {
                System.Net.HttpWebRequest myReq = (System.Net.HttpWebRequest)System.Net.HttpWebRequest.Create(a_strUrl);
                myReq.Timeout = timeout;
                System.Net.HttpWebResponse HttpWResp = (System.Net.HttpWebResponse)myReq.GetResponse();
                System.IO.Stream myStream = HttpWResp.GetResponseStream();
                System.IO.StreamReader sr = new System.IO.StreamReader(myStream, System.Text.Encoding.Default);
                System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
                // Peek returns -1 at end of stream. ReadLine drops line breaks, so "a\nb" comes
                // back as "ab".
                while (-1 != sr.Peek())
                {
                    strBuilder.Append(sr.ReadLine());
                }

                strResult = strBuilder.ToString();
            }
            catch (Exception exp)
            {

                strResult = "错误：" + exp.Message;
            }
            return strResult;
        }

        /// <summary>
        /// Inserts a deposit record for the current user with the order ID and platform name, and
        /// sets FT_ID, PM_ID and UM_ID to -1. It then raises the balance only if the insert
        /// returned zero or more. Traces: Insert 5 and UpdateMoney 1 gives Success. Insert 5 and
        /// UpdateMoney 0 gives PalSuccess. Insert -3 skips the update and gives OrderError. Insert
        /// 0 still runs the update but gives PalSuccess.
        /// </summary>
        private PayResult InputAccount(decimal amount, string orderID, string platformFlag)
        {
            UserInputMoneyInfo inputInfo = new UserInputMoneyInfo();
            UserInputMoney inputBLL = new UserInputMoney();
            inputInfo.U_ID = this.userinfo.userid;
            inputInfo.IM_Count = amount;
            inputInfo.FT_ID = -1;
            inputInfo.PM_ID = -1;
            inputInfo.UM_ID = -1;
            inputInfo.OrderID = orderID;
            inputInfo.PlatformFlag = platformFlag;
            int returnResult = 0;
            returnResult = inputBLL.Insert(inputInfo);

            // Starts at -1 so that a skipped balance update can never satisfy the success test.
            int returnResult2 = -1;
            if (returnResult >= 0)
            {
                returnResult2 = new DRALEVIA.Business.UserRemit().UpdateMoney(this.userinfo.userid, amount);
            }
            if (returnResult > 0 && returnResult2 > 0)
            {
                return PayResult.Success;
            }
            else if (returnResult == -3)
            {
                return PayResult.OrderError;
            }
            return PayResult.PalSuccess;
        }



    }
}
