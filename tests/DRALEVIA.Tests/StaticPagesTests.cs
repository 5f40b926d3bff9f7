/*
 * Integration tests that drive the running site through a member browser and an admin session,
 * checking pseudo-static addresses, edits to the URL rule file, static HTML generation for the
 * home, job, shop and news channel pages, and the regeneration settings form. The local helpers
 * insert supply leads directly through the business layer and pull an href out of returned HTML.
 * The statically imported test helpers supply member, channel and article creation, SQL scalars
 * and temporary site settings. Tests that rewrite HtmlSetURL.config put its original text back in
 * finally, and generated files and folders are deleted once checked. Because of the shared
 * collection, xUnit runs these tests one after another rather than in parallel.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using DRALEVIA.Core;
using DRALEVIA.Core.Data;
using DRALEVIA.Business;
using DRALEVIA.Model;
using Xunit;
using static DRALEVIA.Tests.NewsDataTests;
using static DRALEVIA.Tests.TestData;

namespace DRALEVIA.Tests
{
    /// <summary>Pseudo-static addresses (HtmlSetURL.config rules), rule editing and static HTML pages, on the started site.</summary>
    [Collection("webinfo.config")]
    public class StaticPagesTests
    {
        static long NewLead(long user, string title)
        {
            // Inserts the lead through Supply, bypassing the site's forms, and returns the new id
            // from the out parameter; the title is repeated in InfoContent so each lead's text is
            // unique.
            new Supply().Insert(new SupplyInfo
            {
                UserID = user, Title = title, InfoContent = "说明" + title, SortID = 1, InfoType = 1,
                EndTime = DateTime.Now.AddDays(30), UseFulDate = 30, Price = 1m, Unit = "台", LeastNum = 1, CountNum = 1
            }, out long id);
            return id;
        }

        /// <summary>The first href in page that starts with start.</summary>
        static string Link(string page, string start)
        {
            // The match is case-insensitive, and the assertion fails the test, naming the prefix,
            // when no such link exists.
            int i = page.IndexOf("href=\"" + start, StringComparison.OrdinalIgnoreCase);
            Assert.True(i >= 0, start + " not linked");
            // Adding 6 skips the href=" characters, and the text up to the next quote is the
            // address; for example, <a href="/x/a.aspx"> with start "/x/" yields "/x/a.aspx".
            return page.Substring(i + 6).Split('"')[0];
        }

        [Fact]
        public void PseudoStaticLinksOfALeadAShopAndANewsChannelOpenTheirPages()
        {
            using (var browser = new Browser())
            {
                string member = Unique("ps");
                long user = NewMember(browser, member);
                // Lead order matters: oldest first, then 18 fillers, then id, then other last,
                // which gives 21 leads in total.
                string oldest = Unique("丙"), second = Unique("乙");
                NewLead(user, oldest);
                for (int i = 0; i < 18; i++)
                    NewLead(user, Unique("丁"));
                long id = NewLead(user, Unique("甲"));
                long other = NewLead(user, second);
                int channel = NewChannel();
                NewArticle(channel, "x", AuditingState.Pass);
                // The links these assertions look for are in the pseudo-static form the site
                // writes while IsBogusStatic is on.
                WithSiteSetting("IsBogusStatic", true, () =>
                {
                    // The detail page of id is expected to link to other, the lead inserted after
                    // it, as sell-offer-<other>.aspx, and that address must show other's title as
                    // the heading.
                    string lead = Link(browser.Get("/search/sell.aspx?flag=offer&infoid=" + id), Site.Url + "/search/sell-offer-" + other + ".aspx");
                    Assert.Contains("<h1>" + second + "</h1>", browser.Get(lead));

                    string shop = browser.Get("/shop/" + member + "/offer");
                    Assert.Contains("公司" + member, shop);
                    // With 21 leads, the oldest is expected to fall off the first page of the
                    // shop's offer list and appear on the offer-2.aspx page.
                    Assert.DoesNotContain(oldest, shop);
                    Assert.Contains(oldest, browser.Get(Link(shop, Site.Url + "/shop/" + member + "/offer-2.aspx")));

                    // NewChannel returns only the id, so the generated channel name is read back
                    // from the database.
                    string name = Scalar("select NT_Name from n_NewsTitleInfo where NT_ID=@p", channel).ToString();
                    string page = browser.Get(Link(browser.Get("/news/channel.aspx?nt_id=" + channel), Site.Url + "/news/channel-" + channel + ".aspx"));
                    Assert.Contains(">" + name + "</a>", page);
                    // The channel holds exactly the one article added above, so its page should
                    // report a count of one.
                    Assert.Contains("共1条", page);
                });
            }
        }

        [Fact]
        public void GeneratedHomePageIsTheLivePageAndDeletingRemovesIt()
        {
            string file = Path.Combine(SiteRoot, "index.html");
            using (var admin = new AdminPagesTests.Admin())
            {
                Assert.Contains("生成成功", admin.Get("/xymanage/HtmlPageManage/CreateHtmlPage.aspx?type=index"));
                // The generated file must be exactly the text the live /index.aspx page returns.
                Assert.Equal(admin.Get("/index.aspx"), File.ReadAllText(file));
                Assert.Contains("重新生成网站首页", admin.Open("/xymanage/HtmlPageManage/Default.aspx"));
                // After the delete button, the file is gone and the button label switches back
                // from regenerate to generate.
                admin.Submit("btnDelDef");
                Assert.False(File.Exists(file));
                Assert.Contains("\"生成网站首页\"", admin.Open("/xymanage/HtmlPageManage/Default.aspx"));
            }
        }

        [Fact]
        public void EditedRuleIsSavedAndAnswersItsNewAddresses()
        {
            // The rule file's text is kept so that finally can restore it whatever the test does.
            string rules = Path.Combine(SiteRoot, "HtmlSetURL.config"), original = File.ReadAllText(rules);
            int channel = NewChannel();
            try
            {
                using (var admin = new AdminPagesTests.Admin())
                {
                    Assert.Contains("value=\"/news/channel.aspx\"", admin.Open("/xymanage/HtmlPageManage/HTMLSetEdit.aspx?name=newschannel"));
                    // The digits captured by the new pattern are expected to become the channel
                    // id, so /news/lanmu<id>.aspx should serve that channel's page.
                    admin.Submit("btnok", "tbpattern=lanmu(\\d+)\\.aspx");
                    // Reading the rule back through HtmlSetURL proves the edit was written to the
                    // file and not just shown on the page.
                    Assert.Equal("lanmu(\\d+)\\.aspx", new HtmlSetURL().GetItem(SiteRoot, "newschannel").Pattern);
                    string name = Scalar("select NT_Name from n_NewsTitleInfo where NT_ID=@p", channel).ToString();
                    Assert.Contains(">" + name + "</a>", admin.Get("/news/lanmu" + channel + ".aspx"));
                }
            }
            finally
            {
                File.WriteAllText(rules, original);
            }
        }

        [Fact]
        public void RegenerationSettingsAreSavedInOneRow()
        {
            const string set = "/xymanage/HtmlPageManage/set.aspx";
            using (var admin = new AdminPagesTests.Admin())
            {
                // the job-ad setting saved first stays when the form is saved again without touching it
                admin.Open(set);
                // The job-ad setting is saved once with 20 minutes; the loop below then saves the
                // form twice without engage fields, first with 30 and then 45.
                admin.Submit("btnok", "engage=rbengageyes", "tbengage=20");
                foreach (string minutes in new[] { "30", "45" })
                {
                    admin.Open(set);
                    Assert.Contains("设置成功！", admin.Submit("btnok", "index=rbindexyes", "tbindex=" + minutes, "supply=rbsupplyno"));
                }
                DataTable rows = new HTMLPageSet().GetDataTable(" where 1=1 ", "");
                // The expected values are one row, index on at 45 minutes, supply off, and engage
                // still on at 20; a row count of 1 shows the second save updated the row instead
                // of adding one.
                Assert.Equal(new object[] { 1, true, 45, false, true, 20 }, new[] { rows.Rows.Count, rows.Rows[0]["HPS_Index"], rows.Rows[0]["HPS_Indextime"], rows.Rows[0]["HPS_Supply"], rows.Rows[0]["HPS_Engage"], rows.Rows[0]["HPS_Engagetime"] });
                string shown = admin.Open(set);
                Assert.Contains("value=\"45\"", shown);
                Assert.Contains("value=\"rbindexyes\" checked=\"checked\"", shown);
            }
        }

        [Fact]
        public void ShopAddressesThatTheCodeBuildsOpenTheShopsPages()
        {
            using (var company = new Browser())
            using (var admin = new AdminPagesTests.Admin())
            {
                string member = Unique("sa"), job = Unique("job"), oldest = Unique("丙");
                long user = NewMember(company, member);
                long ad = JobPagesTests.PostAd(company, job);
                NewLead(user, oldest);
                // One oldest lead plus 20 fillers gives 21 leads, enough to push the oldest onto
                // page 2 of the product list.
                for (int i = 0; i < 20; i++)
                    NewLead(user, Unique("丁"));

                // The static copies of a job ad and of a shop are fetched from /shop/<member>/job.aspx?id= and /shop/<member>/index.aspx
                string Generate(string query, string sql, long id)
                {
                    // The type query carries the id followed by a trailing "$", and exactly one
                    // file must be reported as generated.
                    Assert.Contains("生成成功1个文件", admin.Get("/xymanage/HtmlPageManage/CreateHtmlPage.aspx?type=" + query + id + "$"));
                    // The output path is the relative path the site stored on the record, resolved
                    // against SiteRoot; the file is deleted after reading so it does not outlive
                    // the test.
                    string file = Path.Combine(SiteRoot, Scalar(sql, id).ToString());
                    string html = File.ReadAllText(file);
                    File.Delete(file);
                    return html;
                }
                Assert.Contains("<h2>" + job + "</h2>", Generate("job&strWhere=EI_ID=", "select EI_HTMLPage from i_Engageinfo where EI_ID=@p", ad));
                Assert.Contains("<h2>公司介绍</h2>", Generate("company&strWhere=U_ID=", "select U_HTMLPage from u_User where U_ID=@p", user));
                // The shop home must open both with and without a trailing slash.
                foreach (string home in new[] { "/shop/" + member, "/shop/" + member + "/" })
                    Assert.Contains("<h1>公司" + member + "</h1>", company.Get(home));

                WithSiteSetting("IsBogusStatic", true, () =>
                    Assert.Contains(oldest, company.Get(Link(company.Get("/shop/" + member + "/product"), Site.Url + "/shop/" + member + "/product---2.aspx"))));
            }
        }

        [Fact]
        public void TheRuleListLinksEachRuleToTheEditPageThatReturnsToIt()
        {
            string rules = Path.Combine(SiteRoot, "HtmlSetURL.config"), original = File.ReadAllText(rules);
            try
            {
                using (var admin = new AdminPagesTests.Admin())
                {
                    string list = admin.Open("/xymanage/HtmlPageManage/HTMLSet.aspx");
                    // Every rule in the config file must appear in the list as a name cell
                    // followed by a path cell.
                    foreach (HtmlSetURLInfo rule in new HtmlSetURL().GetList(SiteRoot))
                        Assert.Contains("<td>" + rule.Name + "</td><td>" + rule.Path + "</td>", list);
                    // The extracted link is relative, so it is opened under the HtmlPageManage
                    // folder.
                    admin.Open("/xymanage/HtmlPageManage/" + Link(list, "HTMLSetEdit.aspx?name=newscomment"));
                    Assert.Contains("alertmsg(\"修改成功！\",\"HTMLSet.aspx\")", admin.Submit("btnok", "tbquerystring=ns_id=$1&pageindex=$2&x=1"));
                    // The saved query string is shown HTML-encoded, with each & written as &amp;.
                    Assert.Contains("<td>ns_id=$1&amp;pageindex=$2&amp;x=1</td>", admin.Open("/xymanage/HtmlPageManage/HTMLSet.aspx"));
                    // Opening the edit page with no rule name and submitting a new name and path
                    // is expected to produce the failure message.
                    admin.Open("/xymanage/HtmlPageManage/HTMLSetEdit.aspx");
                    Assert.Contains("alertmsg(\"修改失败！\",\"HTMLSet.aspx\")", admin.Submit("btnok", "tbname=" + Unique("rule"), "tbpath=/x/"));
                }
            }
            finally
            {
                File.WriteAllText(rules, original);
            }
        }

        [Fact]
        public void NewsChannelPagesAreGeneratedFromTheChannelTemplate()
        {
            int channel = NewChannel();
            string folder = Unique("ch"), dir = Path.Combine(SiteRoot, "news", folder);
            // Setting the channel's English name to a unique folder sends the generated page to
            // news/<folder>/index.html.
            SqlHelper.ExecuteNonQuery("update n_NewsTitleInfo set NT_EnName='" + folder + "' where NT_ID=" + channel);
            long article = NewArticle(channel, "正文", AuditingState.Pass);
            try
            {
                using (var admin = new AdminPagesTests.Admin())
                    Assert.Contains("生成成功1栏目", admin.Get("/xymanage/HtmlPageManage/CreateHtmlPage.aspx?type=newstype&strWhere=" + channel));
                // The generated channel index must link to the article by its ns_id.
                Assert.Contains("ns_id=" + article, File.ReadAllText(Path.Combine(dir, "index.html")));
                // The stored page path is relative to the site root and uses forward slashes.
                Assert.Equal("news/" + folder + "/index.html", Scalar("select NT_HTMLPage from n_NewsTitleInfo where NT_ID=@p", channel));
            }
            finally
            {
                // The unique folder is removed even when an assertion fails.
                if (Directory.Exists(dir))
                    Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void CorporationPagesAreSwitchedOffWithNo()
        {
            using (var admin = new AdminPagesTests.Admin())
                foreach (string choice in new[] { "rbcorporationyes", "rbcorporationno" })
                {
                    admin.Open("/xymanage/HtmlPageManage/set.aspx");
                    Assert.Contains("设置成功！", admin.Submit("btnok", "corporation=" + choice));
                }
            // Saving yes and then no must leave the flag false, so the later save overwrites the
            // earlier one in the settings row.
            Assert.Equal(false, new HTMLPageSet().GetDataTable(" where 1=1 ", "").Rows[0]["HPS_Corporation"]);
        }
    }
}
