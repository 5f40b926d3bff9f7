/*
 * Integration tests that drive the running site over HTTP. A Browser keeps a member logged in
 * between its requests and exposes the last response, the redirect Location and the captcha it was
 * shown. Each test makes members under names from Unique, so runs do not clash over taken names.
 * Results are checked through page text and database rows read with Scalar. Membership of the
 * webinfo.config xUnit collection keeps these tests from running in parallel with other classes in
 * it, which matters because WithSiteSetting changes a site-wide setting.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using Xunit;
using static DRALEVIA.Tests.TestData;

namespace DRALEVIA.Tests
{
    /// <summary>Registering, logging in and out and the two member centres, driven over HTTP on the started site.</summary>
    [Collection("webinfo.config")]
    public class AccountPagesTests
    {

        /// <summary>
        /// Carries both the company and the personal fields, and usertype decides which set the
        /// page uses. The password, question answer and lower-case e-mail set here are what the
        /// login and password-recovery tests later type back.
        /// </summary>
        static Dictionary<string, string> RegisterForm(string name, bool company, string vcode) => new Dictionary<string, string>
        {
            ["usertype"] = company ? "enterprise" : "individual",
            ["loginname"] = name, ["password"] = "secret1", ["repassword"] = "secret1",
            ["question"] = "my question", ["answer"] = "my answer", ["email"] = name + "@example.com", ["vcode"] = vcode,
            ["enterprisename"] = "公司" + name, ["linkman"] = "张三", ["sex"] = "1", ["areaid"] = "201",
            ["i_realname"] = "李四", ["i_sex"] = "1", ["i_areaid"] = "201"
        };

        /// <summary>Registers through the register page with the captcha it shows; the browser is then logged in.</summary>
        static string Register(Browser browser, string name, bool company)
        {
            // The GET comes first so the page issues a captcha to this browser before Captcha()
            // reads it.
            browser.Get("/register.aspx");
            return browser.Post("/register.aspx", RegisterForm(name, company, browser.Captcha()));
        }

        /// <summary>
        /// surl is empty by default; a path given there is where a successful login should
        /// redirect.
        /// </summary>
        static string Login(Browser browser, string name, string password, string surl = "") =>
            browser.Post("/login.aspx", new Dictionary<string, string> { ["username"] = name, ["userpwd"] = password, ["surl"] = surl });

        [Fact]
        public void CompanyMemberRegistersAndLandsOnTheCompanyCentre()
        {
            using (var browser = new Browser())
            {
                string name = Unique("co");
                string registered = Register(browser, name, true);
                Assert.Contains("注册成功", registered);
                // The success page carries a url= redirect to the company centre, not an immediate
                // 302.
                Assert.Contains("url=" + Site.Url + "/user/index.aspx", registered);

                string page = browser.Get("/user/index.aspx");
                Assert.Equal(HttpStatusCode.OK, browser.Last.StatusCode);
                Assert.Contains("企业会员中心", page);
                Assert.Contains("公司" + name, page);
                // Members are audited on registration (UserRegisterAuditingType): the centre's other pages open
                Assert.DoesNotContain("您的帐号还未被审核", page);
                Assert.Contains("添加招聘信息", browser.Get("/user/engageadd.aspx"));
            }
        }

        [Fact]
        public void PersonalMemberRegistersAndIsKeptToThePersonalCentre()
        {
            using (var browser = new Browser())
            {
                string name = Unique("pe");
                Assert.Contains("/person/index.aspx", Register(browser, name, false));

                string page = browser.Get("/person/index.aspx");
                Assert.Contains("个人会员中心", page);
                Assert.Contains("李四", page);

                browser.Get("/user/index.aspx");
                // A personal member who asks for the company centre is redirected to the personal
                // one.
                Assert.Equal("/person/", browser.Location);
            }
        }

        [Fact]
        public void WrongCaptchaIsRefusedAndNoAccountIsMade()
        {
            using (var browser = new Browser())
            {
                string name = Unique("wc");
                browser.Get("/register.aspx");
                // Any code other than the one shown is wrong; the two fixed codes just guarantee a
                // difference.
                string wrong = browser.Captcha() == "2222" ? "3333" : "2222";
                Assert.Contains("验证码不正确", browser.Post("/register.aspx", RegisterForm(name, true, wrong)));
                // The failed login proves the refused registration created no account.
                Assert.Contains("用户名或密码错误", Login(browser, name, "secret1"));
            }
        }

        [Fact]
        public void TakenNameIsRefused()
        {
            string name = Unique("tk");
            using (var first = new Browser())
                Assert.Contains("注册成功", Register(first, name, true));
            using (var second = new Browser())
                Assert.Contains("用户名已经被占用", Register(second, name, false));
        }

        [Fact]
        public void VisitorIsSentToLoginAndBackToThePageAfterLoggingIn()
        {
            string name = Unique("li");
            using (var first = new Browser())
                Register(first, name, true);
            using (var browser = new Browser())
            {
                browser.Get("/user/index.aspx");
                Assert.StartsWith("/login.aspx?surl=", browser.Location);

                Assert.Contains("用户名或密码错误", Login(browser, name, "wrong1"));
                browser.Get("/user/index.aspx");
                // After a wrong password the centre still answers 302 Found, so the failed login
                // left no session.
                Assert.Equal(HttpStatusCode.Found, browser.Last.StatusCode);

                Login(browser, name, "secret1", "/user/index.aspx");
                Assert.Equal("/user/index.aspx", browser.Location);
                Assert.Contains("企业会员中心", browser.Get("/user/index.aspx"));
            }
        }

        [Fact]
        public void PersonalMemberLogsInToThePersonalCentreAndALoggedInVisitorOfLoginGoesThere()
        {
            string name = Unique("lp");
            using (var first = new Browser())
                Register(first, name, false);
            using (var browser = new Browser())
            {
                Login(browser, name, "secret1");
                Assert.Equal("/person/index.aspx", browser.Location);
                browser.Get("/login.aspx");
                // A logged-in personal member who opens the login page is redirected straight to
                // the personal centre.
                Assert.Equal("/person/index.aspx", browser.Location);
            }
        }

        [Fact]
        public void AfterLogoutAMemberPageSendsToLogin()
        {
            using (var browser = new Browser())
            {
                Register(browser, Unique("lo"), true);
                Assert.Contains("企业会员中心", browser.Get("/user/index.aspx"));

                Assert.Contains("已成功登出", browser.Get("/Logout.aspx"));
                browser.Get("/user/index.aspx");
                Assert.StartsWith("/login.aspx?surl=", browser.Location);
            }
        }

        [Fact]
        public void MessageBoxEndsTheRequestSoAnUnauditedMembersPostStoresNothing()
        {
            // Inside this block members are not audited on registration, so the newly registered
            // member is unaudited.
            WithSiteSetting("UserRegisterAuditingType", false, () =>
            {
                using (var browser = new Browser())
                {
                    Register(browser, Unique("au"), true);
                    string page = browser.Get("/user/userfirendlink.aspx");
                    Assert.Contains("抱歉你还没有通过审核", page);
                    Assert.Contains("url=" + Site.Url + "/user/edituserinfo.aspx", page);
                    string job = Unique("job");
                    Assert.Contains("抱歉你还没有通过审核", browser.Post("/user/engageadd.aspx", JobPagesTests.AdForm(job)));
                    // A count of 0 shows that the message box ended the request before Insert
                    // stored the ad.
                    Assert.Equal(0, Convert.ToInt32(Scalar("select count(*) from i_Engageinfo where EI_Job=@p", job)));
                }
            });
            using (var member = new Browser())
            {
                NewMember(member, Unique("ap"));
                // A missing info id gives the message on a 200 page, not an error status.
                Assert.Contains("信息不存在或已被删除", member.Get("/user/adv_post.aspx?ename=offer&info_ID=99999999"));
                Assert.Equal(HttpStatusCode.OK, member.Last.StatusCode);

                // A list page shows its message once every selected ad is handled
                string job = Unique("job");
                member.Post("/user/engageadd.aspx", JobPagesTests.AdForm(job));
                member.Post("/user/engageadd.aspx", JobPagesTests.AdForm(job));
                // Both posts above used the same job title, so its min and max EI_ID are the two
                // new rows, sent as a comma-separated SD_ID list.
                string ids = Scalar("select min(EI_ID) from i_Engageinfo where EI_Job=@p", job) + "," + Scalar("select max(EI_ID) from i_Engageinfo where EI_Job=@p", job);
                Assert.Contains("您选择的信息已被暂停！", member.Post("/user/engagelist.aspx", new Dictionary<string, string> { ["SD_ID"] = ids, ["engage"] = "暂停" }));
                // Both selected rows must now have EI_Puach 0, so the message came after every row
                // was handled.
                Assert.Equal(2, Convert.ToInt32(Scalar("select count(*) from i_Engageinfo where EI_Puach=0 and EI_Job=@p", job)));
            }
        }

        [Fact]
        public void CompanyMemberHasTheActivationCodeSentAgain()
        {
            using (var browser = new Browser())
            {
                string name = Unique("ac");
                Register(browser, name, true);
                // The query flag sendcode=true asks the centre to mail the activation code again.
                Assert.Contains("激活码发送成功", browser.Get("/user/index.aspx?sendcode=true"));
                // The mail holds the code stored for the member and asks for nothing the site has no page for
                string mail = MailTo(name + "@example.com");
                // The mailed code must equal U_Activation stored for this member, in bold.
                Assert.Contains("<b>" + Scalar("select U_Activation from u_User where U_Name=@p", name) + "</b>", mail);
                Assert.DoesNotContain("输入激活码", mail);
            }
        }

        [Fact]
        public void PasswordRedirectErrorAndMissingPagesAnswer()
        {
            using (var browser = new Browser())
            {
                Assert.Contains("找回密码", browser.Get("/getpassword.aspx"));
                Assert.Contains("该信息已被删除", browser.Get("/redirect.aspx?msg=-1"));
                Assert.Contains("出错了", browser.Get("/error.aspx"));
                Assert.Contains("页面不存在", browser.Get("/404.aspx"));
            }
        }

        [Fact]
        public void PasswordRecoveryMailsAWorkingNewPasswordAndRefusesAWrongAnswer()
        {
            string name = Unique("gp");
            using (var first = new Browser())
                Register(first, name, true);
            using (var browser = new Browser())
            {
                Assert.Contains("name=\"answer\"", browser.Get("/getpassword.aspx"));
                var form = new Dictionary<string, string> { ["username"] = name, ["answer"] = "not my answer", ["email"] = name + "@example.com" };
                // A wrong answer is refused, and the login that follows shows the password was not
                // changed.
                Assert.Contains("问题答案或邮箱不正确", browser.Post("/getpassword.aspx", form));
                Login(browser, name, "secret1");
                Assert.Equal("/user/index.aspx", browser.Location);
            }
            using (var browser = new Browser())
            {
                // Registration stores the answer and the e-mail trimmed and in lower case
                var form = new Dictionary<string, string> { ["username"] = name, ["answer"] = " My Answer", ["email"] = name + "@Example.com" };
                // The answer has a leading space and the domain is mixed case, yet the recovery
                // succeeds.
                Assert.Contains("新密码已发到", browser.Post("/getpassword.aspx", form));
                // Reads the new password from the mail; the regex's first group is the word inside
                // the bold tags.
                string password = System.Text.RegularExpressions.Regex.Match(MailTo(name + "@example.com"), "新密码是：<b>(\\w+)</b>").Groups[1].Value;
                // The mailed password replaced the old one, so the old one now fails.
                Assert.Contains("用户名或密码错误", Login(browser, name, "secret1"));
                Login(browser, name, password);
                Assert.Equal("/user/index.aspx", browser.Location);
            }
        }

        [Fact]
        public void PersonalMemberChangesItsEmailThatTheFormAndDetailsThenShow()
        {
            using (var browser = new Browser())
            {
                NewMember(browser, Unique("em"), false);
                string email = Unique("new") + "@example.com";
                // The form is posted as multipart/form-data; type=update selects the save path of
                // the page.
                Assert.Contains("修改成功", browser.PostMultipart("/person/individualinfo.aspx", new Dictionary<string, string>
                {
                    ["txtname"] = "李四", ["sext"] = "1", ["email"] = email, ["areatypeid"] = "201", ["type"] = "update"
                }));
                // The new e-mail must appear both as the form field's value and on the details
                // page.
                Assert.Contains("name=\"email\" value=\"" + email + "\"", browser.Get("/person/individualinfo.aspx"));
                Assert.Contains("电子邮箱：" + email, browser.Get("/person/individuallist.aspx"));
            }
        }
    }
}
