/*
 * Covers the money pages of both member centres: remittance reports, invoice requests, balance and
 * history lists, and online recharge. Most tests post forms through Browser and check the rows
 * written to the database, and the balance test seeds its history with raw SQL. For recharge,
 * WithGateway edits the site's payment.config so that one tool is enabled and aimed at the gateway
 * at PAY_URL. The test then walks an order through an unpaid return, a return with a changed
 * amount, a paid return and a repeat of that return, checking that the balance moves exactly once.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using DRALEVIA.Business;
using DRALEVIA.Core.Data;
using DRALEVIA.Model;
using Xunit;
using static DRALEVIA.Tests.TestData;

namespace DRALEVIA.Tests
{
    /// <summary>Remittances, invoices, the account pages and online recharge through the gateway stand-in, in both centres.</summary>
    public class MoneyPagesTests
    {
        /// <summary>
        /// Base URL of the payment gateway. PAY_URL overrides the default, and a trailing slash is
        /// dropped so that paths can be joined with "/".
        /// </summary>
        static readonly string Gateway = (Environment.GetEnvironmentVariable("PAY_URL") ?? "http://127.0.0.1:18080").TrimEnd('/');

        /// <summary>
        /// Creates a company member for "user" or a personal member otherwise, logged in within the
        /// given browser.
        /// </summary>
        static long NewMemberOf(Browser browser, string centre) =>
            centre == "user" ? NewMember(browser, Unique("mo")) : MessagePagesTests.NewPerson(browser, Unique("mo"));

        /// <summary>
        /// Reads the member's remaining money straight from its u_UserGradeRelation row.
        /// </summary>
        static decimal Balance(long userId) => Convert.ToDecimal(Scalar("select UGR_LeftMoney from u_UserGradeRelation where U_ID=@p", userId));

        [Theory]
        [InlineData("user")]
        [InlineData("person")]
        public void MemberReportsARemittance(string centre)
        {
            using (var browser = new Browser())
            {
                long id = NewMemberOf(browser, centre);
                string page = "/" + centre + "/remit.aspx";
                Assert.Contains("name=\"R_Money\"", browser.Get(page));
                // The phone field is named haoma in the company centre and guohao in the personal
                // one.
                var form = new Dictionary<string, string>
                {
                    ["R_Name"] = "王五", [centre == "user" ? "haoma" : "guohao"] = "010-1234", ["R_Email"] = "w@example.com", ["R_Time"] = "2024-05-01",
                    ["R_CName"] = "网站", ["R_Money"] = "88.5", ["R_Account"] = "6222", ["R_CAccount"] = "9555", ["R_Bank"] = "工商银行"
                };
                // The amount format check is tried only in the company centre.
                if (centre == "user")
                    Assert.Contains("金额格式填写错误", browser.Post(page, new Dictionary<string, string>(form) { ["R_Money"] = "abc" }));
                string done = browser.Post(page, form);
                Assert.Contains("汇款确认信息发送成功", done);
                // the link as the browser reads it on the page
                browser.Get(new Uri(new Uri(Site.Url + page), Browser.Href(done, "继续")).PathAndQuery);
                Assert.Equal(HttpStatusCode.OK, browser.Last.StatusCode);
                DataRow row = SqlHelper.ExecuteTable(CommandType.Text, "select * from u_UserRemit where U_ID=@p", new SqlParameter("@p", id)).Rows.Cast<DataRow>().Single();
                Assert.Equal(88.5m, Convert.ToDecimal(row["R_Money"]));
                Assert.Equal("工商银行", row["R_Bank"]);
                Assert.Equal(new DateTime(2024, 5, 1), row["R_Time"]);
                // Reporting a remittance stores the row but leaves the balance at 0.
                Assert.Equal(0m, Balance(id));
            }
        }

        [Theory]
        [InlineData("user")]
        [InlineData("person")]
        public void MemberAppliesForAnInvoice(string centre)
        {
            using (var browser = new Browser())
            {
                long id = NewMemberOf(browser, centre);
                string title = Unique("抬头");
                string answer = browser.Post("/" + centre + "/invoice.aspx", new Dictionary<string, string>
                {
                    ["I_Title"] = title, ["I_Money"] = "300", ["I_Product"] = "会员费", ["I_Content"] = "一年", ["I_Name"] = "王五",
                    ["I_Address"] = "北京", ["I_PostCode"] = "100000"
                });
                // The company centre redirects to its invoice list after saving, while the
                // personal centre answers on the same page.
                if (centre == "user")
                {
                    Assert.Equal("/user/invoicelist.aspx", browser.Location);
                    Assert.Contains(title, browser.Get("/user/invoicelist.aspx"));
                }
                else
                    Assert.Contains("申请成功", answer);
                Assert.Equal(300m, Convert.ToDecimal(Scalar("select I_Money from u_Invoice where I_Title=@p", title)));
                Assert.Equal(id, Convert.ToInt64(Scalar("select U_ID from u_Invoice where I_Title=@p", title)));
            }
        }

        [Theory]
        [InlineData("user")]
        [InlineData("person")]
        public void MemberSeesItsBalancesRechargesAndSpending(string centre)
        {
            using (var browser = new Browser())
            {
                long id = NewMemberOf(browser, centre);
                string method = Unique("银行"), spent = Unique("置顶"), virtualSpent = Unique("刷新");
                // A pay method with a unique name, so the recharge row can be matched to it in the
                // lists.
                SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into b_PayMathod (PM_Name, PM_Remark) values (@p, '帐号 6222')", new SqlParameter("@p", method));
                int pm = Convert.ToInt32(Scalar("select PM_ID from b_PayMathod where PM_Name=@p", method));
                // One recharge of 50 is recorded, the balance is raised by the same 50, and 8 is
                // added to the virtual count.
                Assert.Equal(1, new UserInputMoney().Insert(new UserInputMoneyInfo { U_ID = id, IM_Count = 50, PM_ID = pm }));
                Assert.Equal(1, new UserRemit().UpdateMoney(id, 50));
                new UserFictitiouCount().UpdateUserFictitiouCount(id, 8);
                // older and newer recharges around the shown one, and older spending, so that each list has a second page
                for (int i = 0; i < 10; i++)
                    SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into u_UserInputMoney (U_ID, IM_Count, IM_Time) values (@u, 1, @t)",
                        new SqlParameter("@u", id), new SqlParameter("@t", new DateTime(i < 5 ? 2020 : 2099, 1, 1)));
                // Twenty unnamed spends give the spending list a second page; the named -30 spend
                // is the one searched for.
                for (int i = 0; i < 20; i++)
                    SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into u_AccountConsumptionInfo (U_ID, AC_Count) values (@u, -1)", new SqlParameter("@u", id));
                SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into u_AccountConsumptionInfo (U_ID, AC_Count, AC_Explain) values (@u, -30, @e)",
                    new SqlParameter("@u", id), new SqlParameter("@e", spent));
                SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into u_FictitiouConsumption (U_ID, FC_Count, FC_Explain) values (@u, 2, @e)",
                    new SqlParameter("@u", id), new SqlParameter("@e", virtualSpent));
                // Ten old virtual spends give that list a second page, while the named one stays
                // on the first.
                for (int i = 0; i < 10; i++)
                    SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into u_FictitiouConsumption (U_ID, FC_Count, FC_Time) values (@u, 1, '2020-01-01')", new SqlParameter("@u", id));

                string p = "/" + centre + "/";
                // Both cash figures read 50 at four decimals.
                Assert.Contains("<td>50.0000</td><td>50.0000</td>", browser.Get(p + "cashacount.aspx"));
                string recharges = browser.Get(p + "inputmoney.aspx"), spending = browser.Get(p + "consumptioninfo.aspx");
                // The recharge list shows the amount at two decimals beside the pay method's name.
                Assert.Contains("<td>50.00</td><td>" + method + "</td>", recharges);
                Assert.Contains(spent, spending);
                Assert.Contains("<td>8.0000</td><td>8.0000</td>", browser.Get(p + "fictitiouacount.aspx"));
                string virtualList = browser.Get(p + "fictitiouconsumptioninfo.aspx");
                Assert.Contains(virtualSpent, virtualList);
                Assert.EndsWith(p + "fictitiouconsumptioninfo.aspx?pageindex=2", Browser.Href(virtualList, "下一页"));
                Assert.EndsWith(p + "inputmoney.aspx?pageindex=2", Browser.Href(recharges, "下一页"));
                Assert.EndsWith(p + "consumptioninfo.aspx?pageindex=2", Browser.Href(spending, "下一页"));
                Assert.Contains(method + "</td><td>帐号 6222", browser.Get(p + "paymathod.aspx"));
            }
        }

        /// <summary>Runs the action with the gateway switched on in the site's payment.config and pointed at the stand-in.</summary>
        static void WithGateway(string tool, Action action)
        {
            // Walks up from the test output directory until a parent holds 007_Web, the site whose
            // config the pages read.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "007_Web")))
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            string path = Path.Combine(dir, "007_Web", "config", "payment.config");
            string original = File.ReadAllText(path);
            try
            {
                XDocument doc = XDocument.Parse(original);
                // Each tool has its own element: alipay, chinabank, and __99BillInfo for any other
                // value.
                XElement item = doc.Root.Element(tool == "alipay" ? "AlipayInfo" : tool == "chinabank" ? "ChinaBankInfo" : "__99BillInfo");
                item.Element("IsEnabled").Value = "true";
                item.Element("Gateway").Value = Gateway + "/" + tool;
                // The declaration is prepended by hand because XDocument.ToString leaves it out.
                Replace(path, doc.Declaration + doc.ToString());
                action();
            }
            finally
            {
                // The original text is restored even when the action's assertions fail, so payment
                // is switched off again for later tests.
                Replace(path, original);
            }
        }

        /// <summary>Swaps the file's content in one step, so that the pages of other tests never read it half written.</summary>
        static void Replace(string path, string text)
        {
            // The new text goes to a side file whose write time is set three seconds ahead.
            // File.Replace then swaps it in without keeping a backup.
            File.WriteAllText(path + ".new", text);
            File.SetLastWriteTimeUtc(path + ".new", DateTime.UtcNow.AddSeconds(3));
            File.Replace(path + ".new", path, null);
        }

        /// <summary>
        /// Collects hidden inputs written exactly as type, name, value in that order, with HTML
        /// entities in the values decoded. A repeated name would make ToDictionary throw.
        /// </summary>
        static Dictionary<string, string> Fields(string html) =>
            Regex.Matches(html, "<input type=\"hidden\" name=\"([^\"]*)\" value=\"([^\"]*)\">").Cast<Match>()
                .ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));

        /// <summary>
        /// Returns the first action attribute in the page, decoded, which is the form's target URL.
        /// </summary>
        static string Action(string html) => WebUtility.HtmlDecode(Regex.Match(html, "action=\"([^\"]*)\"").Groups[1].Value);

        /// <summary>The way back from the gateway to the site: a link, or a form to post (ChinaBank).</summary>
        class Back
        {
            /// <summary>
            /// Url is the return address. Form is null for a link and holds the fields to post for
            /// chinabank.
            /// </summary>
            public string Url;
            public Dictionary<string, string> Form;

            /// <summary>
            /// Follows the link, or posts the form to the URL's path and query on the site.
            /// </summary>
            public string Follow(Browser browser) => Form == null ? browser.Get(Url) : browser.Post(new Uri(Url).PathAndQuery, Form);
        }

        /// <summary>Sends the site's payment request (a redirect, or a form for the browser to post) to the gateway.</summary>
        static Back Pay(string tool, Uri redirect, string form)
        {
            // Redirects are not followed, so the gateway's Location header can be read as the way
            // back.
            using (var client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }))
            {
                // For alipay, the request is the redirect the site answered with. The other tools
                // post the hidden fields of the site's form to its action.
                HttpResponseMessage answer = tool == "alipay" ? client.GetAsync(redirect).Result
                    : client.PostAsync(Action(form), new FormUrlEncodedContent(Fields(form))).Result;
                // For alipay and 99bill, the gateway answers with a redirect back; for chinabank
                // it answers with a form.
                if (tool != "chinabank")
                    return new Back { Url = answer.Headers.Location.ToString() };
                string html = answer.Content.ReadAsStringAsync().Result;
                return new Back { Url = Action(html), Form = Fields(html) };
            }
        }

        [Theory]
        [InlineData("alipay", "100", "total_fee=100&", "total_fee=1000&", "Alipay")]
        [InlineData("chinabank", "100", "v_amount", "1000", "Chinabank")]
        [InlineData("99bill", "12.50", "payAmount=1250&", "payAmount=100000&", "99Bill")]
        public void RechargeThroughTheGatewayCreditsOnlyAPaidOrderAndOnlyOnce(string tool, string recharge, string amount, string tampered, string platform)
        {
            using (var browser = new Browser())
            {
                long id = NewMember(browser, Unique("rc"));
                // Before the config is changed, no tool is enabled and the page reports that
                // online payment is not open.
                Assert.Contains("未开通在线支付", browser.Get("/user/accountrecharge.aspx"));
                WithGateway(tool, () =>
                {
                    Assert.Contains("value=\"" + tool + "\"", browser.Get("/user/accountrecharge.aspx"));
                    string form = browser.Post("/user/accountrecharge.aspx", new Dictionary<string, string> { ["txtAmount"] = recharge, ["paymentTools"] = tool });
                    // browser.Last is the response to the post. For alipay its Location carries
                    // out_trade_no; the other tools carry the order id in a hidden field.
                    Uri redirect = browser.Last.Headers.Location;
                    string order = tool == "alipay" ? Regex.Match(redirect.Query, "out_trade_no=([^&]+)").Groups[1].Value
                        : Fields(form)[tool == "chinabank" ? "v_oid" : "orderId"];

                    // Following the gateway's answer before the order is paid must not report
                    // success, show escaped markup or credit any money.
                    string unpaid = Pay(tool, redirect, form).Follow(browser);
                    Assert.DoesNotContain("支付成功", unpaid);
                    Assert.DoesNotContain("&lt;br/&gt;", unpaid);
                    Assert.Equal(0m, Balance(id));

                    // The gateway's /paid endpoint marks the order as paid, so the next Pay
                    // returns a paid answer.
                    using (var client = new HttpClient())
                        client.PostAsync(Gateway + "/paid?order=" + order, new StringContent("")).Result.EnsureSuccessStatusCode();
                    Back back = Pay(tool, redirect, form);
                    // The paid answer is copied with its amount changed. For a link the amount
                    // text is replaced, so total_fee=100& becomes total_fee=1000&; for chinabank
                    // the v_amount field becomes 1000.
                    Back forged = tool == "chinabank"
                        ? new Back { Url = back.Url, Form = new Dictionary<string, string>(back.Form) { [amount] = tampered } }
                        : new Back { Url = back.Url.Replace(amount, tampered) };
                    // Confirms that the copy really differs, so the refusal below comes from the
                    // changed amount.
                    Assert.NotEqual(back.Url + back.Form?["v_amount"], forged.Url + forged.Form?["v_amount"]);
                    Assert.Contains("支付失败", forged.Follow(browser));
                    Assert.Equal(0m, Balance(id));

                    // The success text prints the amount with at most two decimals, so 12.50
                    // appears as 12.5. The recharge list prints two decimals, 12.50.
                    decimal paid = decimal.Parse(recharge);
                    Assert.Contains("支付成功，支付金额：" + paid.ToString("0.##"), back.Follow(browser));
                    Assert.Equal(paid, Balance(id));
                    // Following the same answer again is reported as already processed, and the
                    // balance stays at a single credit.
                    Assert.Contains("订单已经处理过", back.Follow(browser));
                    Assert.Equal(paid, Balance(id));
                    // The recharge list names the platform the money came through.
                    Assert.Contains("<td>" + paid.ToString("0.00") + "</td><td>" + platform + "</td>", browser.Get("/user/inputmoney.aspx"));
                });
            }
        }
    }
}
