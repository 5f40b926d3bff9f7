/*
 * Handles the browser's return from an online payment gateway and credits the paid amount to the
 * current user's account. OnLoad picks a handler from the "tool" query value. Each of the three
 * handlers checks the gateway's signature or verification, then calls InputAccount, which stores a
 * top-up record and adds the amount to the user's balance. Each handler turns the PayResult it
 * gets back into the message held in result. Get_Http fetches a URL and returns the response body
 * as one string, or an error text in its place.
 */
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DRALEVIA.Core;
using DRALEVIA.Business;
using DRALEVIA.Model;
using DRALEVIA.Configuration;
using DRALEVIA.Plugin.Payment;
namespace DRALEVIA.Page.user
{
    /// <summary>
    /// 在线支付返回处理
    /// </summary>
    public class paymentreturn : UserBasePage
    {
        #region override=========================
        /// <summary>
        /// Message for the page to display. It stays empty when no handler matches the tool, or
        /// when a handler reaches none of its branches that set it.
        /// </summary>
        protected string result="";
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Lowercasing makes the match case-insensitive, so "AliPay" still selects the Alipay
            // handler. A missing or unknown tool runs no handler at all.
            string toolStr = XYRequest.GetQueryString("tool").Trim().ToLower();
            // These are separate ifs rather than else-ifs, but the three values are distinct, so
            // at most one handler runs per request.
            if (toolStr.Equals("alipay"))
            {
                this.ProcessAlipay();
            }
            if (toolStr.Equals("chinabank"))
            {
                this.ProcessChinabank();
            }
            if (toolStr.Equals("99bill"))
            {
                this.Process99Bill();
            }            
        }
        #endregion

        /// <summary>
        /// 处理交易宝返回的信息
        /// </summary>
        private void ProcessAlipay()
        {
            // Only a successful Alipay.CheckPayResult leads to crediting. total_fee is credited
            // exactly as sent, with no scaling.
            if (Alipay.CheckPayResult())
            {
                string strTotalFee = XYRequest.GetQueryString("total_fee");
                //////////////////////////////////////////////////////////////////////////
                // 获取交易宝相关参数成功
                // 调用充值
                PayResult ret = InputAccount(MyConvert.GetDecimal(strTotalFee),
                       XYRequest.GetQueryString("out_trade_no"), "Alipay");
                // InputAccount returns only these three PayResult values, so one of these branches
                // always sets result once crediting is attempted.
                if (ret == PayResult.Success)
                {
                    this.result = "支付成功，支付金额：" + strTotalFee;
                    return;
                }
                else if (ret == PayResult.PalSuccess)
                {
                    this.result = "在线支付成功，充值失败，请联系管理员进行充值！支付金额：" + strTotalFee;
                    return;
                }
                else if (ret == PayResult.OrderError)
                {
                    this.result = "您选择的订单已经处理过！";
                    return;
                }
            }
            else
            {
                // The gateway's body text comes from the query string and is echoed into the page,
                // so it is HTML-encoded before display.
                this.result = "支付失败！<br/><br/>" + HttpUtility.HtmlEncode(XYRequest.GetQueryString("body"));
            }
        }

        /// <summary>
        /// 处理网银返回的信息
        /// </summary>
        private void ProcessChinabank()
        {
            //对账交易
            string key = Payment.Instance.ChinaBankInfo.Key;

            //返回参数
            //交易符的内部唯一订单号。此订单号将与交易接口服务器交互。
            string v_oid = XYRequest.GetFormString("v_oid");
            //验证交易状态，20为成功； 30为失败
            string v_pstatus = XYRequest.GetFormString("v_pstatus");
            //v_pstatus 与实际情况不必然相同，只有v_pstatus返回正确的结果，且MD5正确，才表示交易成功。
            //交易结果描述
            string v_pstring = XYRequest.GetFormString("v_pstring");
            //支付方式
            string v_pmode = XYRequest.GetFormString("v_pmode");
            //对返回结果进行的签名验证
            string v_md5str = XYRequest.GetFormString("v_md5str");
            //订单实际支付金额。由于各种原因，币种可能会和订单提交时不同。
            string v_amount = XYRequest.GetFormString("v_amount");
            //人民币网关人民币币种 156
            string v_moneytype = XYRequest.GetFormString("v_moneytype");
            //网银备注
            string remark1 = XYRequest.GetFormString("remark1");
            //网银备注
            string remark2 = XYRequest.GetFormString("remark2");

            //MD5拼凑串,注意顺序不能变
            string md5src = v_oid + v_pstatus + v_amount + v_moneytype + key;

            //md5签名检查，checkStr是通过相同的报文生成的 密文	
            //此校验实际就是判断post方法过来的参数是否被修改过。此方法仍可以扩展为 远程交易查询 	       

            string md5info = ChinaBank.GetMD5(md5src);
            // This is a plain, case-sensitive string comparison, unlike the 99Bill handler, which
            // uppercases both sides. The digest from GetMD5 must therefore match v_md5str
            // character for character.
            if (md5info == v_md5str)
            {
                // If the signature is valid but the status is anything other than "20", no branch
                // sets result, so the page shows an empty message.
                if (v_pstatus.Equals("20"))
                {
                    //////////////////////////////////////////////////////////////////////////
                    // 获取网银相关参数成功
                    // 调用充值
                    PayResult ret = InputAccount(MyConvert.GetDecimal(v_amount), v_oid, "Chinabank");
                    // v_amount is credited as the gateway sent it, with no division by 100, and
                    // v_oid is used as the order number for the duplicate check.
                    if (ret == PayResult.Success)
                    {
                        this.result = "支付成功，支付金额：" + v_amount;
                        return;
                    }
                    else if (ret == PayResult.PalSuccess)
                    {
                        this.result = "在线支付成功，充值失败，请联系管理员进行充值！支付金额：" + v_amount;
                        return;
                    }
                    else if (ret == PayResult.OrderError)
                    {
                        this.result = "您选择的订单已经处理过！";
                        return;
                    }                   
                }
            }
            else
            {
                this.result = "支付失败！";
            }
        }

        /// <summary>
        /// 处理快钱返回的信息
        /// </summary>
        private void Process99Bill()
        {
            // The merchant key is appended last as the "key" parameter. It goes into the digest
            // but never appears in the returned query.
            string key = Payment.Instance.__99BillInfo.Merchant_Key;

            //获取人民币网关账户号
            string merchantAcctId = XYRequest.GetQueryString("merchantAcctId").Trim();
            //网关版本，固定值：v2.0
            string version = XYRequest.GetQueryString("version").Trim();
            //语言种类
            string language = XYRequest.GetQueryString("language").Trim();
            //签名类型
            string signType = XYRequest.GetQueryString("signType").Trim();
            //支付方式
            string payType = XYRequest.GetQueryString("payType").Trim();
            //银行代码
            string bankId = XYRequest.GetQueryString("bankId").Trim();
            //商家订单号
            string orderId = XYRequest.GetQueryString("orderId").Trim();
            //商户订单时间
            string orderTime = XYRequest.GetQueryString("orderTime").Trim();
            //商家订单金额
            string orderAmount = XYRequest.GetQueryString("orderAmount").Trim();
            //快钱交易号
            string dealId = XYRequest.GetQueryString("dealId").Trim();
            //银行交易号
            string bankDealId = XYRequest.GetQueryString("bankDealId").Trim();
            //快钱交易时间
            string dealTime = XYRequest.GetQueryString("dealTime").Trim();
            //商家实际支付金额
            string payAmount = XYRequest.GetQueryString("payAmount").Trim();
            //交易手续费
            string fee = XYRequest.GetQueryString("fee").Trim();
            //扩展字段1
            string ext1 = XYRequest.GetQueryString("ext1").Trim();
            //扩展字段2
            string ext2 = XYRequest.GetQueryString("ext2").Trim();
            //处理结果， 10支付成功，11 支付失败，00订单申请成功，01 订单申请失败
            string payResult = XYRequest.GetQueryString("payResult").Trim();
            //错误代码
            string errCode = XYRequest.GetQueryString("errCode").Trim();
            //签名字符串
            string signMsg = XYRequest.GetQueryString("signMsg").Trim();

            //生成加密签名串
            string merchantSignMsgVal = "";
            // The parameters are appended in a fixed order, ending with the key. The digest only
            // matches signMsg if this sequence and the joining done by _99Bill.appendParam match
            // what the gateway signed.
            merchantSignMsgVal = _99Bill.appendParam(merchantSignMsgVal, "merchantAcctId", merchantAcctId);
            merchantSignMsgVal = _99Bill.appendParam(merchantSignMsgVal, "version", version);
            merchantSignMsgVal = _99Bill.appendParam(merchantSignMsgVal, "language", language);
            merchantSignMsgVal = _99Bill.appendParam(merchantSignMsgVal, "signType", signType);
            merchantSignMsgVal = _99Bill.appendParam(merchantSignMsgVal, "payType", payType);
            merchantSignMsgVal = _99Bill.appendParam(merchantSignMsgVal, "bankId", bankId);
            merchantSignMsgVal = _99Bill.appendParam(merchantSignMsgVal, "orderId", orderId);
            merchantSignMsgVal = _99Bill.appendParam(merchantSignMsgVal, "orderTime", orderTime);
            merchantSignMsgVal = _99Bill.appendParam(merchantSignMsgVal, "orderAmount", orderAmount);
            merchantSignMsgVal = _99Bill.appendParam(merchantSignMsgVal, "dealId", dealId);
            merchantSignMsgVal = _99Bill.appendParam(merchantSignMsgVal, "bankDealId", bankDealId);
            merchantSignMsgVal = _99Bill.appendParam(merchantSignMsgVal, "dealTime", dealTime);
            merchantSignMsgVal = _99Bill.appendParam(merchantSignMsgVal, "payAmount", payAmount);
            merchantSignMsgVal = _99Bill.appendParam(merchantSignMsgVal, "fee", fee);
            merchantSignMsgVal = _99Bill.appendParam(merchantSignMsgVal, "ext1", ext1);
            merchantSignMsgVal = _99Bill.appendParam(merchantSignMsgVal, "ext2", ext2);
            merchantSignMsgVal = _99Bill.appendParam(merchantSignMsgVal, "payResult", payResult);
            merchantSignMsgVal = _99Bill.appendParam(merchantSignMsgVal, "errCode", errCode);
            merchantSignMsgVal = _99Bill.appendParam(merchantSignMsgVal, "key", key);      

            //md5签名
            string ms1 = _99Bill.GetMD5(merchantSignMsgVal);
            //快钱会把金额乘100向商户返回,所以这里需要除以100
            payAmount = (MyConvert.GetDecimal(payAmount) / 100) + "";

            // The digest ms1 was computed from the raw payAmount before it was divided by 100, so
            // the check covers the value as sent. For example, a raw "12345" is checked as is and
            // then credited as 123.45. The comparison ignores case.
            if (ms1.ToUpper().Equals(signMsg.ToUpper()))
            {
                ////////////////////////////////////////////////////////////////////////////
                //商户根据支付结果页面处理逻辑，参考文档中的处理结果逻辑（商户处理逻辑部分 - http://www.99bill.com/website/partner/web/help/1/1.htm）
                if (payResult.Equals("10"))
                {
                    // 调用充值
                    PayResult ret = InputAccount(MyConvert.GetDecimal(payAmount), orderId, "99Bill");
                    // The rescaled payAmount is credited, and orderId is the order number
                    // InputAccount uses to detect duplicates.
                    if (ret == PayResult.Success)
                    {
                        this.result = "支付成功，支付金额：" + payAmount;
                        return;
                    }
                    else if (ret == PayResult.PalSuccess)
                    {
                        this.result = "在线支付成功，充值失败，请联系管理员进行充值！支付金额：" + payAmount;
                        return;
                    }
                    else if (ret == PayResult.OrderError)
                    {
                        this.result = "您选择的订单已经处理过！";
                        return;
                    }       
                }
                else
                {
                    // The signature is valid, but payResult is not "10", so nothing is credited.
                    this.result = "支付失败！";
                    return;
                }
            }
            else
            {
                // The signature did not match, so the payment fields are not trusted for
                // crediting.
                this.result = "支付失败，签名错误！";
            }
        }


        /// <summary>
        /// 请求第三方接口中的服务器信息
        /// </summary>
        /// <param name="a_strUrl">urlpath</param> 
        /// <returns>响应的内容</returns>
        public string Get_Http(string a_strUrl, int timeout)
        {
            string strResult;
            try
            {
                // The request uses the default GET method, and the body is read as text.
                HttpWebRequest myReq = (HttpWebRequest)HttpWebRequest.Create(a_strUrl);
                // HttpWebRequest.Timeout is in milliseconds, so a timeout of 5000 waits up to five
                // seconds for the response.
                myReq.Timeout = timeout;
                HttpWebResponse HttpWResp = (HttpWebResponse)myReq.GetResponse();
                Stream myStream = HttpWResp.GetResponseStream();
                // Encoding.Default is the server's system code page, so the body decodes correctly
                // only if the remote server uses that encoding.
                StreamReader sr = new StreamReader(myStream, Encoding.Default);
                StringBuilder strBuilder = new StringBuilder();
              

                // Peek returns -1 at the end of the stream. ReadLine drops line breaks, so the
                // lines are joined with no separator: "a\nb" becomes "ab".
                while (-1 != sr.Peek())
                {
                    strBuilder.Append(sr.ReadLine());
                }
                strResult = strBuilder.ToString();
            }
            catch (Exception exp)
            {
                // Timeouts, non-success HTTP statuses and connection failures all end up here. The
                // error text is returned in place of a body, so callers must check for this prefix
                // to tell a failure from content.
                strResult = "错误：" + exp.Message;
            }

            return strResult;
        }

        /// <summary>
        /// 充值
        /// </summary>
        private PayResult InputAccount(decimal amount, string orderID, string platformFlag)
        {
            //录入该用户充值信息
            DRALEVIA.Model.UserInputMoneyInfo im = new DRALEVIA.Model.UserInputMoneyInfo();
            // The three -1 ids are stored as given. Only the user, amount, order number and
            // platform flag vary per call.
            DRALEVIA.Business.UserInputMoney uim = new DRALEVIA.Business.UserInputMoney();
            im.U_ID = userinfo.userid;
            im.IM_Count = amount; //充值款项
            im.FT_ID = -1;
            im.PM_ID = -1; //充值方式
            im.UM_ID = -1;
            im.OrderID = orderID; //订单号
            im.PlatformFlag = platformFlag;
            int imRes = 0;
            // The return value drives the result below. A positive value counts as inserted, -3 is
            // treated as an already-processed order, and any other negative value as a failure.
            imRes = uim.Insert(im);
            //将该用户充值的资金加到用户账户里
            int ret = -1;
            // The balance is updated only when the insert did not return a negative value. A zero
            // still reaches UpdateMoney, while the Success test below needs a positive value.
            if (imRes >= 0)
            {
                DRALEVIA.Business.UserRemit ur = new DRALEVIA.Business.UserRemit();
                ret = ur.UpdateMoney(userinfo.userid, amount);
            }

            // Success requires both a positive insert result and a positive UpdateMoney result.
            if (imRes > 0 && ret > 0)
            {
                return PayResult.Success;
            }
            else if (imRes == -3)
            {
                // On -3 the balance was not touched, because the guard above skipped UpdateMoney.
                return PayResult.OrderError;
            }

            // Every other outcome lands here, such as an insert of -1 or UpdateMoney returning 0
            // or less. The handlers show this as paid but not credited.
            return PayResult.PalSuccess;
        }
    }
}
