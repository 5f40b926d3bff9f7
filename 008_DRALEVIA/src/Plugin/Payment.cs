/*
 * Builds payment requests for three gateways using the settings in Configuration.Payment.Instance,
 * and checks Alipay's signed return. Each gateway signs with an MD5 of a parameter string plus the
 * merchant key. Alipay gets a GET URL, while ChinaBank and 99Bill get an HTML form that a script
 * posts as soon as the browser loads it. Gateway holds the shared hashing and form writer.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using DRALEVIA.Configuration;

namespace DRALEVIA.Plugin.Payment
{
    /// <summary>
    /// 支付网关共用：MD5 签名与自动提交到网关的表单
    /// </summary>
    internal static class Gateway
    {
        public static string MD5(string text)
        {
            using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
                // Gives uppercase hex; Alipay lowercases it, while ChinaBank and 99Bill use it as
                // it is.
                return string.Concat(hash.Select(b => b.ToString("X2")));
            }
        }

        /// <summary>
        /// 用浏览器把参数 POST 到网关的页面
        /// </summary>
        public static string Form(string action, IEnumerable<KeyValuePair<string, string>> fields)
        {
            StringBuilder sb = new StringBuilder("<form id=\"payform\" method=\"post\" action=\"" + WebUtility.HtmlEncode(action) + "\">");
            // Values are HTML-encoded but field names are written raw, so names must not contain
            // quotes.
            foreach (KeyValuePair<string, string> f in fields)
                sb.Append("<input type=\"hidden\" name=\"" + f.Key + "\" value=\"" + WebUtility.HtmlEncode(f.Value) + "\">");
            // The script submits the form as soon as the browser parses it, so this markup has to
            // be written into the page.
            return sb.Append("</form><script>document.getElementById('payform').submit();</script>").ToString();
        }
    }

    /// <summary>
    /// 支付宝即时到帐：请求与返回的参数按名称排序、去掉空值，拼上密钥取 MD5（小写）签名
    /// </summary>
    public static class Alipay
    {
        /// <summary>
        /// 签名串：除 sign、sign_type 和本站自己的 tool 之外的非空参数，按名称排序以 &amp; 连接，后接密钥
        /// </summary>
        private static string Sign(IEnumerable<KeyValuePair<string, string>> pars, string key)
        {
            // Values are signed unescaped even though the URL carries them escaped. Ordinal
            // sorting puts uppercase keys before lowercase ones. E.g. {b=2, a=1, sign=x} with key
            // K hashes "a=1&b=2K".
            string text = string.Join("&", pars
                .Where(p => p.Value != "" && p.Key != "sign" && p.Key != "sign_type" && p.Key != "tool")
                .OrderBy(p => p.Key, StringComparer.Ordinal)
                .Select(p => p.Key + "=" + p.Value));
            return Gateway.MD5(text + key).ToLowerInvariant();
        }

        /// <summary>
        /// 转到支付宝付款的地址（GET）；参数依次为订单号、商品名称、描述、支付类型、金额、商品展示地址、
        /// 返回地址、通知地址、买家帐号、默认支付方式、默认网银、分润类型、分润参数、公用回传参数、数量
        /// </summary>
        public static string CreateUrl(string out_trade_no, string subject, string body, string payment_type, string total_fee,
            string show_url, string return_url, string notify_url, string buyer_email, string paymethod, string defaultbank,
            string royalty_type, string royalty_parameters, string extra_common_param, string quantity)
        {
            PaymentItem info = Configuration.Payment.Instance.AlipayInfo;
            Dictionary<string, string> pars = new Dictionary<string, string>
            {
                ["service"] = "create_direct_pay_by_user", ["partner"] = info.Partner, ["seller_id"] = info.Partner,
                ["_input_charset"] = "utf-8", ["out_trade_no"] = out_trade_no, ["subject"] = subject, ["body"] = body,
                ["payment_type"] = payment_type, ["total_fee"] = total_fee, ["show_url"] = show_url, ["return_url"] = return_url,
                ["notify_url"] = notify_url, ["buyer_email"] = buyer_email, ["paymethod"] = paymethod, ["defaultbank"] = defaultbank,
                ["royalty_type"] = royalty_type, ["royalty_parameters"] = royalty_parameters,
                ["extra_common_param"] = extra_common_param, ["quantity"] = quantity
            };
            // Null and empty values are left out of the query. Uri.EscapeDataString
            // percent-encodes UTF-8, matching _input_charset.
            string query = string.Join("&", pars.Where(p => !string.IsNullOrEmpty(p.Value))
                .Select(p => p.Key + "=" + Uri.EscapeDataString(p.Value)));
            // Sign receives the non-null pairs and drops the empty ones itself, so the signed set
            // is the same as the set in the query.
            return info.Gateway + "?" + query + "&sign=" + Sign(pars.Where(p => p.Value != null), info.Key) + "&sign_type=MD5";
        }

        /// <summary>
        /// 支付宝返回（GET）的签名正确、属于本商户且交易成功
        /// </summary>
        public static bool CheckPayResult()
        {
            PaymentItem info = Configuration.Payment.Instance.AlipayInfo;
            NameValueCollection query = HttpContext.Current.Request.QueryString;
            // Parts of the query without '=' have a null key and are skipped. Every other
            // parameter received, whatever its name, takes part in the signature check.
            List<KeyValuePair<string, string>> pars = query.AllKeys.Where(k => k != null)
                .Select(k => new KeyValuePair<string, string>(k, query[k])).ToList();
            string status = query["trade_status"];
            // An empty merchant key fails at once, and a missing sign never matches. The signature
            // is compared ignoring case, and both TRADE_SUCCESS and TRADE_FINISHED count as paid.
            return info.Key != ""
                && string.Equals(query["sign"], Sign(pars, info.Key), StringComparison.OrdinalIgnoreCase)
                && query["is_success"] == "T" && query["seller_id"] == info.Partner
                && (status == "TRADE_SUCCESS" || status == "TRADE_FINISHED");
        }
    }

    /// <summary>
    /// 网银在线：请求签名 MD5(v_amount+v_moneytype+v_oid+v_mid+v_url+密钥)，返回签名由页面以 GetMD5 核对（均为大写）
    /// </summary>
    public static class ChinaBank
    {
        /// <summary>
        /// Uppercase hex, which the calling page compares with the gateway's returned signature.
        /// </summary>
        public static string GetMD5(string text)
        {
            return Gateway.MD5(text);
        }

        /// <summary>
        /// 自动提交到网银在线的表单
        /// </summary>
        public static string CreateUrl(string v_oid, string v_amount, string v_moneytype, string v_url, string remark1, string remark2)
        {
            PaymentItem info = Configuration.Payment.Instance.ChinaBankInfo;
            // The signature joins amount, currency, order id, merchant id, return URL and key with
            // no separator, in that order; the order of the form fields does not affect it.
            return Gateway.Form(info.Gateway, new Dictionary<string, string>
            {
                ["v_mid"] = info.Partner, ["v_oid"] = v_oid, ["v_amount"] = v_amount, ["v_moneytype"] = v_moneytype,
                ["v_url"] = v_url, ["remark1"] = remark1, ["remark2"] = remark2,
                ["v_md5info"] = GetMD5(v_amount + v_moneytype + v_oid + info.Partner + v_url + info.Key)
            });
        }
    }

    /// <summary>
    /// 快钱人民币网关：参数按约定顺序以 appendParam 连接（空值不参与），后接 key=密钥，取 MD5（大写）
    /// </summary>
    public static class _99Bill
    {
        public static string appendParam(string text, string name, string value)
        {
            // Empty values are skipped and "&" goes only between pairs: appendParam("", "a", "1")
            // → "a=1", then appendParam("a=1", "b", "") → "a=1".
            if (string.IsNullOrEmpty(value))
                return text;
            return (text == "" ? "" : text + "&") + name + "=" + value;
        }

        public static string GetMD5(string text)
        {
            return Gateway.MD5(text);
        }

        /// <summary>
        /// 自动提交到快钱的表单；金额以分计，取整数
        /// </summary>
        public static string CreateUrl(string pageUrl, string payerName, string payerContact, string orderId, string orderAmount,
            string productName, string productNum, string ext1, string ext2)
        {
            PaymentItem info = Configuration.Payment.Instance.__99BillInfo;
            decimal fen;
            // A failed parse leaves fen at 0. The amount is only rounded, never scaled, and
            // decimal.Round rounds halves to even: "1050" → "1050", "10.5" → "10", "11.5" → "12".
            decimal.TryParse(orderAmount, NumberStyles.Number, CultureInfo.InvariantCulture, out fen);
            // The signature string and the form fields both follow the order in which this list is
            // enumerated.
            List<KeyValuePair<string, string>> pars = new Dictionary<string, string>
            {
                ["inputCharset"] = "1", ["pageUrl"] = pageUrl, ["version"] = "v2.0", ["language"] = "1", ["signType"] = "1",
                ["merchantAcctId"] = info.Partner, ["payerName"] = payerName, ["payerContactType"] = "1", ["payerContact"] = payerContact,
                ["orderId"] = orderId, ["orderAmount"] = decimal.Round(fen).ToString("0", CultureInfo.InvariantCulture),
                ["orderTime"] = DateTime.Now.ToString("yyyyMMddHHmmss"), ["productName"] = productName, ["productNum"] = productNum,
                ["ext1"] = ext1, ["ext2"] = ext2, ["payType"] = "00"
            }.ToList();
            string text = "";
            foreach (KeyValuePair<string, string> p in pars)
                text = appendParam(text, p.Key, p.Value);
            // signMsg is added after text is built, so the signature does not cover it. The key
            // pair comes last, e.g. "…&payType=00&key=K"; an empty Merchant_Key adds nothing.
            pars.Add(new KeyValuePair<string, string>("signMsg", GetMD5(appendParam(text, "key", info.Merchant_Key))));
            return Gateway.Form(info.Gateway, pars);
        }
    }
}
