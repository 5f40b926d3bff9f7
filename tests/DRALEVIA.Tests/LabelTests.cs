/*
 * Checks the label engine, LabelManager, both directly and through the site pages built from it.
 * Helpers create offers, shows, brands and jobs with a chosen audit state, pause flag and expiry,
 * through the Business classes or raw SQL, and one test asserts which of them the lists show.
 * Other tests parse label definitions and render lists with count, order, title length, date and
 * recommendation options. The remaining tests cover paging, labels produced by the admin dialogs
 * together with the SEO title, and friend links.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using DRALEVIA.Business;
using DRALEVIA.Core;
using DRALEVIA.Core.Data;
using DRALEVIA.Label;
using DRALEVIA.Model;
using Xunit;
using static DRALEVIA.Tests.TestData;

namespace DRALEVIA.Tests
{
    /// <summary>Labels: the lists of the home, module and category pages, and the label engine's rules.</summary>
    public class LabelTests
    {
        /// <summary>A product category of the test's own (under parent), so a category list holds only the test's leads.</summary>
        static long NewProductType(string name, long parent = 0)
        {
            // parent is a number concatenated into the SQL, and 0 makes a top-level category.
            SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into i_ProductType (PT_Name, PT_ParentID) values (@p, " + parent + ")", new SqlParameter("@p", name));
            return Convert.ToInt64(Scalar("select PT_ID from i_ProductType where PT_Name=@p", name));
        }

        /// <summary>An audited offer valid for the given days (negative: already expired).</summary>
        internal static long NewSupply(long user, long category, string title, int days)
        {
            // Offers are inserted through the business layer and then set to passed, so without
            // the audit step they would not be listed.
            new Supply().Insert(new SupplyInfo { UserID = user, Title = title, InfoContent = "说明", SortID = category, InfoType = 1,
                EndTime = DateTime.Now.AddDays(days), UseFulDate = 30 }, out long id);
            new Auditing().UpdatesAuditing(id, "i_Supply", AuditingState.Pass);
            return id;
        }

        static void NewShow(string title, bool paused, int days)
        {
            // SHI_Pause is written as the negation of paused, so the paused show is stored with
            // false and the shown ones with true.
            SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into i_ShowInfo (U_ID, SHT_ID, SHI_Title, SHI_BeginTime, SHI_EndTime, SHI_InfoEndTime, SHI_Pause)" +
                " values (1, 1, @p, getdate(), getdate(), @end, @pause)", new SqlParameter("@p", title),
                new SqlParameter("@end", DateTime.Now.AddDays(days)), new SqlParameter("@pause", !paused));
            // Each show is then marked audited, so only the pause flag and the end time decide
            // whether it is listed.
            new Show().AddIsAditing(Convert.ToInt64(Scalar("select SHI_ID from i_ShowInfo where SHI_Title=@p", title)), true, "", "");
        }

        static void NewBrand(long user, string title, AuditingState state)
        {
            new Brand().Insert(new BrandInfo { UserID = user, Title = title, SortID = 1 }, out long id);
            // The brand's audit state is the one given, so one brand passes and one is refused.
            new Auditing().UpdatesAuditing(id, "u_Barnd", state);
        }

        static long NewJob(long user, string title)
        {
            // Jobs get position 1 and are passed at once; a paused job differs only in its flag.
            new Business.Engageinfo().Insert(new Model.Engageinfo { U_ID = user, P_ID = 1, EI_Job = title }, out long id);
            new Auditing().UpdatesAuditing(id, "i_Engageinfo", AuditingState.Pass);
            return id;
        }

        [Fact]
        public void HomeModuleAndCategoryPagesListAuditedCurrentInfoOnly()
        {
            using (var browser = new Browser())
            {
                // the lists show the newest: the data is made quickly, just before the pages are read
                string name = Unique("lb");
                long user = NewsDataTests.NewMember(name);
                // The member is audited so that its company name appears on the home and company
                // pages.
                new Auditing().UpdatesAuditing(user, "u_User", AuditingState.Pass);
                string category = Unique("cat"), child = Unique("sub");
                long type = NewProductType(category);
                NewProductType(child, type);
                string offer = Unique("of"), paused = Unique("of"), expired = Unique("of"), waiting = Unique("of");
                NewSupply(user, type, offer, 30);
                // Pauses one offer by clearing SD_IsSupply on that row alone.
                Function.UpdateSD_Pause("i_Supply", "where SD_ID=" + NewSupply(user, type, paused, 30), "SD_IsSupply=0");
                NewSupply(user, type, expired, -1);
                // This offer's audit is set back to waiting after the helper passed it.
                new Auditing().UpdatesAuditing(NewSupply(user, type, waiting, 30), "i_Supply", AuditingState.Wait);
                string show = Unique("ex"), showPaused = Unique("ex"), showExpired = Unique("ex");
                NewShow(show, false, 30);
                NewShow(showPaused, true, 30);
                NewShow(showExpired, false, -1);
                string brand = Unique("br"), brandRefused = Unique("br");
                NewBrand(user, brand, AuditingState.Pass);
                NewBrand(user, brandRefused, AuditingState.NoPass);

                string job = Unique("jb"), jobPaused = Unique("jb");
                NewJob(user, job);
                Function.UpdateSD_Pause("i_Engageinfo", "where EI_ID=" + NewJob(user, jobPaused), "EI_Puach=0");

                int channel = NewsDataTests.NewChannel();
                string news = (string)Scalar("select NS_NewsName from n_News where NS_ID=@p", NewsDataTests.NewArticle(channel, "正文", AuditingState.Pass));
                string newsWaiting = (string)Scalar("select NS_NewsName from n_News where NS_ID=@p", NewsDataTests.NewArticle(channel, "正文", AuditingState.Wait));

                string[] hidden = { paused, expired, waiting, showPaused, showExpired, brandRefused, jobPaused, newsWaiting };
                string home = browser.Get("/");
                foreach (string title in new[] { offer, show, brand, job, news, "公司" + name })
                    Assert.Contains("\">" + title + "</a>", home);
                // The category page lists its offers and its child categories, but not the
                // category's own name.
                string sort = browser.Get("/offer/sort.aspx?typeid=" + type);
                Assert.Contains(offer, sort);
                Assert.Contains(child, sort);
                Assert.DoesNotContain(category, sort);
                string shows = browser.Get("/exhibition/index.aspx"), brands = browser.Get("/brand/index.aspx"), jobs = browser.Get("/job/index.aspx");
                Assert.Contains(show, shows);
                Assert.Contains(brand, brands);
                Assert.Contains(job, jobs);
                Assert.Contains("公司" + name, browser.Get("/company/index.aspx"));
                string pages = home + sort + shows + brands + jobs;
                // No hidden item may appear on any of the pages read above.
                foreach (string title in hidden)
                    Assert.DoesNotContain(title, pages);
            }
        }

        [Fact]
        public void DefinitionIsReadAsTheDialogsWriteIt()
        {
            // Pairs are split on ┆ and name and value on the first $ only, so the date format
            // keeps its second $. A part without $ is dropped, and a trailing $ gives an empty
            // value, leaving 4 pairs.
            var p = LabelManager.GetParameters("{XY$SupplyList┆调用数量$5┆日期格式$yyyy$MM┆no pair┆打开方式$}");
            Assert.Equal("SupplyList", p["XY"]);
            Assert.Equal("5", p["调用数量"]);
            Assert.Equal("yyyy$MM", p["日期格式"]);
            Assert.Equal("", p["打开方式"]);
            Assert.Equal(4, p.Count);
            // The enclosing braces are optional.
            Assert.Equal("TopicList", LabelManager.GetParameters("XY$TopicList┆调用数量$5")["XY"]);
        }

        [Fact]
        public void ListTakesItsCountOrderTitleLengthDateTargetAndRecommendation()
        {
            long type = NewProductType(Unique("cat"));
            string[] titles = { Unique("t"), Unique("t"), Unique("t") };
            long last = 0;
            foreach (string title in titles)
                last = NewSupply(Math.Abs(Guid.NewGuid().GetHashCode()), type, title, 30);
            // With count 2, ascending SD_ID and title length 4, the list shows the first two
            // offers, each title cut to 4 characters plus "..." and followed by today's date in
            // the given format.
            string html = LabelManager.CreateHTML("{XY$SupplyList┆信息类型$new┆信息类别$" + type + "┆调用数量$2┆标题字数$4┆排序字段$SD_ID┆排序方式$asc" +
                "┆打开方式$_blank┆标签样式$date┆日期格式$yyyy.MM.dd}", new NameValueCollection());
            Assert.Equal(2, Regex.Matches(html, "<li>").Count);
            Assert.Matches("target=\"_blank\" title=\"" + titles[0] + "\">" + titles[0].Substring(0, 4) + "\\.\\.\\.</a> <span class=\"date\">"
                + DateTime.Now.ToString("yyyy.MM.dd") + "</span></li><li>.*" + titles[1], html);
            Assert.DoesNotContain(titles[2], html);

            SqlHelper.ExecuteNonQuery("update i_Supply set SD_Vouch=1 where SD_ID=" + last);
            // Once the last offer is recommended, a list filtered on SD_Vouch holds that offer
            // alone.
            html = LabelManager.CreateHTML("{XY$SupplyList┆信息类型$SD_Vouch┆信息类别$" + type + "}", new NameValueCollection());
            Assert.Equal(1, Regex.Matches(html, "<li>").Count);
            Assert.Contains(">" + titles[2] + "</a>", html);

            string outside = Unique("ai");
            // The external item links straight to its own address.
            new AnomulyNews().Insert(new AnomulyNewsInfo(0, outside, "http://example.com/" + outside, DateTime.Now, true));
            Assert.Contains("<a href=\"http://example.com/" + outside + "\" title=\"" + outside + "\">",
                LabelManager.CreateHTML("{XY$anomulyNewsList┆是否推荐$1┆调用数量$1┆排序字段$AI_ID}", new NameValueCollection()));
        }

        [Fact]
        public void PageListShowsTheRequestedPageOfTheChannelInTheAddress()
        {
            int channel = NewsDataTests.NewChannel();
            long older = NewsDataTests.NewArticle(channel, "正文", AuditingState.Pass);
            NewsDataTests.NewArticle(channel, "正文", AuditingState.Pass);
            var query = new NameValueCollection { ["nt_id"] = channel.ToString(), ["pageindex"] = "2" };
            // The channel is new and holds two articles, so page 2 at one per page is the older
            // one: it has a link back to page 1 and no next-page link.
            string html = LabelManager.CreateHTML("{XY$NewsPageList┆调用数量$1┆排序字段$NS_ID┆排序方式$desc}", query);
            Assert.Equal(1, Regex.Matches(html, "<li>").Count);
            Assert.Contains("ns_id=" + older + "\"", html);
            Assert.Contains("href=\"?nt_id=" + channel + "&amp;pageindex=1\">上一页</a>", html);
            Assert.DoesNotContain("下一页", html);
        }

        [Fact]
        public void LabelWrittenWithTheAdminDialogsAndTheAdminsSeoChangeTheModuleHome()
        {
            // At least one offer and one audited company must exist for the labels below to render
            // items.
            NewSupply(1, 1, Unique("offer"), 30);
            new Auditing().UpdatesAuditing(NewsDataTests.NewMember(Unique("adr")), "u_User", AuditingState.Pass);
            string title = Unique("seo");
            using (var admin = new AdminPagesTests.Admin())
            {
                // the company list's names are cut to the 企业名称字数 given
                admin.Open("/xymanage/LabelManage/AddressSet.aspx");
                // The dialog returns its label inside a setLabelValue script call; it is pulled
                // out and unescaped before rendering.
                string address = Regex.Unescape(Regex.Match(admin.Submit("Button1", "tbnum=1", "tbtitlenum=4"), "parent.setLabelValue\\(\"(.*?)\"\\)").Groups[1].Value);
                Assert.StartsWith("XY$AddressList┆调用数量$1┆企业名称字数$4┆", address);
                Assert.Matches("^<li><a [^>]*>[^<]{4}\\.\\.\\.</a></li>$", LabelManager.CreateHTML("{" + address + "}", new NameValueCollection()));
                admin.Open("/xymanage/LabelManage/TopicSet.aspx");
                Assert.Contains("parent.setLabelValue(\"XY$TopicPageList┆调用数量$20┆", admin.Submit("Button3"));

                // the recommended-offers list of the offer home becomes the newest offer, its title cut to 3 characters
                admin.Open("/xymanage/LabelManage/Infoset.aspx?type=supply");
                string script = admin.Submit("Button1", "tbnum=1", "tbtitlenum=3", "ddlLabelStyle=list");
                // The offer dialog returns its label through window.returnValue instead.
                string label = Regex.Unescape(Regex.Match(script, "window.returnValue=\"(.*?)\";").Groups[1].Value);
                Assert.StartsWith("XY$SupplyList┆信息类型$new┆调用数量$1┆标题字数$3┆", label);
                admin.Open("/xymanage/LabelManage/LabelEdit.aspx?name=offer_vouch");
                Assert.Contains("value=\"offer_vouch\"", admin.Html);
                // Saving the label under the name offer_vouch makes it the recommended list of the
                // offer home.
                Assert.Contains("标签已保存", admin.Submit("btnsave", "tbcontent={" + label + "}"));

                // the module home's title comes from the admin's SEO settings
                admin.Open("/xymanage/SEO/Default.aspx");
                // Choosing offer in the drop-down posts back first, so the title is saved for the
                // offer module.
                admin.Submit(null, "__EVENTTARGET=ddl", "ddl=offer");
                Assert.Contains("设置成功", admin.Submit("btnset", "tbtitle=" + title));
            }
            using (var visitor = new Browser())
                Assert.Matches("<title>" + title + "[^<]*</title>[\\s\\S]*<h2>推荐供求</h2>\\s*<ul class=\"label\"><li><a [^>]*>[^<]{3}\\.\\.\\.</a></li></ul>", visitor.Get("/offer/index.aspx"));
        }

        [Fact]
        public void FriendLinksShowOnTheHomePageOnlyAuditedAndShown()
        {
            string shown = Unique("fl"), waiting = Unique("fl"), hidden = Unique("fl");
            // Each tuple gives the name, the audit flag and the show flag, and only the link that
            // has both set must appear.
            foreach (var link in new[] { (shown, 1, 1), (waiting, 0, 1), (hidden, 1, 0) })
                SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into XY_FriendLink (FL_Name, FL_URL, FL_Auditing, FL_Flag) values (@p, @u, " + link.Item2 + ", " + link.Item3 + ")",
                    new SqlParameter("@p", link.Item1), new SqlParameter("@u", "http://example.com/" + link.Item1));
            string home = new Browser().Get("/index.aspx");
            Assert.Contains("<a href=\"http://example.com/" + shown + "\" target=\"_blank\" title=\"" + shown + "\">" + shown + "</a>", home);
            Assert.DoesNotContain(waiting, home);
            Assert.DoesNotContain(hidden, home);
            // The same link is listed under a 点击次数 of 0 but not under 2.
            Assert.Contains(">" + shown + "</a>", LabelManager.CreateHTML("{XY$FriendLink┆点击次数$0}", new NameValueCollection()));
            Assert.DoesNotContain(shown, LabelManager.CreateHTML("{XY$FriendLink┆点击次数$2}", new NameValueCollection()));
        }
    }
}
