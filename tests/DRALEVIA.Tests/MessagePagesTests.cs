/*
 * Drives both member centres over HTTP through the Browser helper, for messages and for password
 * changes. Company members come from NewMember and personal ones from NewPerson, which registers
 * through the register page and then passes the audit through Auditing. Each Browser keeps its own
 * login, so two browsers act as two members writing to each other. Messages are seeded with
 * Message.Insert or raw SQL and found again by title through MessageId. The tests then read the
 * returned HTML for counts, links and outcome texts.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using DRALEVIA.Business;
using DRALEVIA.Core.Data;
using DRALEVIA.Model;
using Xunit;
using static DRALEVIA.Tests.TestData;

namespace DRALEVIA.Tests
{
    /// <summary>Messages between members and to the administrator, and the login password, in both member centres.</summary>
    public class MessagePagesTests
    {
        /// <summary>Registers an audited personal member through the register page; the browser stays logged in.</summary>
        public static long NewPerson(Browser browser, string name)
        {
            // The register page is loaded before the captcha code is taken, and that code is
            // posted back as vcode.
            browser.Get("/register.aspx");
            string code = browser.Captcha();
            Assert.Contains("注册成功", browser.Post("/register.aspx", new Dictionary<string, string>
            {
                ["usertype"] = "individual", ["loginname"] = name, ["password"] = "secret1", ["repassword"] = "secret1",
                ["question"] = "my question", ["answer"] = "my answer", ["email"] = name + "@example.com", ["vcode"] = code,
                ["i_realname"] = "李四", ["i_sex"] = "1", ["i_areaid"] = "201"
            }));
            // The page does not return the new id, so it is looked up by login name. The audit is
            // then set to Pass, as the summary's "audited" requires.
            long id = Convert.ToInt64(Scalar("select U_ID from u_User where U_Name=@p", name));
            new Auditing().UpdatesAuditing(id, "u_User", AuditingState.Pass);
            return id;
        }

        /// <summary>
        /// Takes the highest M_ID with the title, so the newest message wins when a title repeats.
        /// </summary>
        static long MessageId(string title) => Convert.ToInt64(Scalar("select max(M_ID) from u_Message where M_Title=@p", title));

        /// <summary>
        /// Posts the reply form on a message's detail page in the given centre, "user" or "person",
        /// and returns the page, whose text tells the outcome.
        /// </summary>
        static string Reply(Browser browser, string centre, long id, string title, string content) =>
            browser.Post("/" + centre + "/receivemessageinfo.aspx?M_ID=" + id,
                new Dictionary<string, string> { ["messageinfotitle"] = title, ["rcontent"] = content });

        /// <summary>
        /// Posts a delete of one message id to a list page; the reply text says whether it
        /// succeeded.
        /// </summary>
        static string Delete(Browser browser, string page, long id) =>
            browser.Post(page, new Dictionary<string, string> { ["sd_id"] = id.ToString(), ["message"] = "删除" });

        [Fact]
        public void CompanyAndPersonalMemberExchangeAMessageAndReplies()
        {
            using (var company = new Browser())
            using (var person = new Browser())
            {
                long companyId = NewMember(company, Unique("mc"));
                long personId = NewPerson(person, Unique("mp"));
                string title = Unique("询价");
                // Seeds a message from the company to the person, sent as a user, with a company
                // name that the receive list shows beside the title.
                new Message().Insert(new MessageInfo { U_ID = companyId, UR_ID = personId, M_Title = title, M_Content = "内容" + title,
                    M_SenderType = "user", M_CompanyName = "发信公司" });
                long first = MessageId(title);

                // The index counts one new message until the detail page is opened, after which it
                // counts none.
                Assert.Contains("新留言 1 条", person.Get("/person/index.aspx"));
                Assert.Contains(title + "</a></td><td>发信公司", person.Get("/person/receivemessagelist.aspx?nosee=0"));
                Assert.Contains("内容" + title, person.Get("/person/receivemessageinfo.aspx?M_ID=" + first));
                Assert.Contains("新留言 0 条", person.Get("/person/index.aspx"));
                // The sender's own view marks the message as seen once the receiver has opened it.
                Assert.Contains("已查看", company.Get("/user/sendmessageinfo.aspx?M_ID=" + first));
                // The receiver cannot read this message through its own sent-message page.
                Assert.DoesNotContain("内容" + title, person.Get("/person/sendmessageinfo.aspx?M_ID=" + first));

                // A reply is stored as a new message under the reply title, addressed back to the
                // company.
                Assert.Contains("回复成功", Reply(person, "person", first, "回复：" + title, "个人的回复"));
                long reply = MessageId("回复：" + title);
                Assert.Contains("新留言 1 条", company.Get("/user/index.aspx"));
                Assert.Contains("回复：" + title, company.Get("/user/receivemessagelist.aspx"));
                Assert.Contains("个人的回复", company.Get("/user/receivemessageinfo.aspx?M_ID=" + reply));
                Assert.DoesNotContain("个人的回复", company.Get("/user/sendmessageinfo.aspx?M_ID=" + reply));
                Assert.Contains("回复成功", Reply(company, "user", reply, "再回复", "公司的回复"));
                // Answering a message sets M_Restore on the message that was answered.
                Assert.True((bool)Scalar("select M_Restore from u_Message where M_ID=@p", reply));
                Assert.Contains("公司的回复", person.Get("/person/receivemessageinfo.aspx?M_ID=" + MessageId("再回复")));
                Assert.Contains("回复：" + title, person.Get("/person/sendmessagelist.aspx"));

                // a company member deletes only its own received messages
                Assert.Contains("删除失败", Delete(company, "/user/receivemessagelist.aspx", first));
                Assert.Contains("删除成功", Delete(company, "/user/receivemessagelist.aspx", reply));
                Assert.DoesNotContain("回复：" + title, company.Get("/user/receivemessagelist.aspx"));
                Assert.Contains("删除成功", Delete(person, "/person/receivemessagelist.aspx", first));
                Assert.DoesNotContain(title + "</a>", person.Get("/person/receivemessagelist.aspx"));
            }
        }

        [Fact]
        public void SystemMessagesCannotBeAnsweredAndMembersWriteToTheAdministrator()
        {
            using (var company = new Browser())
            using (var person = new Browser())
            {
                long companyId = NewMember(company, Unique("sc"));
                long personId = NewPerson(person, Unique("sp"));
                string notice = Unique("审核通知");
                foreach (long id in new[] { personId, companyId })
                    new Message().Insert(new MessageInfo { U_ID = -1, UR_ID = id, M_Title = notice, M_Content = "已通过", M_SenderType = "user" });

                Assert.Contains("新系统消息 1 条", company.Get("/user/index.aspx"));
                Assert.Contains(notice, company.Get("/user/receiveinvestmentmessagelist.aspx"));
                string page = company.Get("/user/receivemessageinfo.aspx?M_ID=" + MessageId(notice));
                Assert.Contains("已通过", page);
                Assert.DoesNotContain("name=\"rcontent\"", page);
                Assert.Contains(notice, person.Get("/person/receiveinvestmentmessagelist.aspx"));
                // more system and business messages than a page holds; each list's next page is itself
                for (int i = 0; i < 11; i++)
                    foreach (string sender in new[] { "-1", "1" })
                        SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into u_Message (U_ID, UR_ID, InfoID) values (" + sender + ", @p, 1)",
                            new SqlParameter("@p", personId));
                foreach (string list in new[] { "receiveinvestmentmessagelist", "receiveoffermessagelist" })
                    Assert.EndsWith("/person/" + list + ".aspx?pageindex=2", Browser.Href(person.Get("/person/" + list + ".aspx"), "下一页"));

                string question = Unique("问题");
                Assert.Contains("留言成功", company.Post("/user/postadministratormessage.aspx",
                    new Dictionary<string, string> { ["type"] = "2", ["messtitle"] = question, ["admincontent"] = "请问" }));
                // A type 2 message to the administrator is stored with the [建议] prefix and UR_ID
                // 0, and it shows in the sender's sent list.
                Assert.Equal(0L, Convert.ToInt64(Scalar("select UR_ID from u_Message where M_Title=@p", "[建议]" + question)));
                Assert.Contains("[建议]" + question, company.Get("/user/sendmessagelist.aspx"));

                // A message with an empty title gets the page's validation text.
                Assert.Contains("留言标题和内容不能为空", person.Post("/person/postadministratormessage.aspx",
                    new Dictionary<string, string> { ["messtitle"] = "", ["admincontent"] = "请问" }));
            }
        }

        [Theory]
        [InlineData("user")]
        [InlineData("person")]
        public void MemberChangesItsPasswordAndOnlyTheNewOneLogsIn(string centre)
        {
            string name = Unique("pw");
            using (var browser = new Browser())
            {
                // The member is created already logged in. Both centres have the same password
                // page under their own folder.
                if (centre == "user") NewMember(browser, name); else NewPerson(browser, name);
                string page = "/" + centre + "/edituserpassword.aspx";
                browser.Get(page);
                // A wrong old password is rejected, so the successful change that follows still
                // starts from secret1.
                Assert.Contains("原密码不正确", browser.Post(page, new Dictionary<string, string> { ["oldpad"] = "wrong1", ["pwd"] = "newpass2" }));
                Assert.Contains("修改成功", browser.Post(page, new Dictionary<string, string> { ["oldpad"] = "secret1", ["pwd"] = "newpass2" }));
            }
            // Fresh browsers log in with no session. The old password must fail and leave no
            // redirect, while the new one must redirect to the member's own centre index.
            foreach (var attempt in new[] { ("secret1", false), ("newpass2", true) })
                using (var browser = new Browser())
                {
                    string reply = browser.Post("/login.aspx", new Dictionary<string, string> { ["username"] = name, ["userpwd"] = attempt.Item1, ["surl"] = "" });
                    Assert.Equal(attempt.Item2, !reply.Contains("用户名或密码错误"));
                    Assert.Equal(attempt.Item2 ? "/" + centre + "/index.aspx" : "", browser.Location);
                }
        }
    }
}
