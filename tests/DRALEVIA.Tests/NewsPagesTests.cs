/*
 * Tests the news section of the started site through a Browser, from a visitor's or a logged-in
 * member's side. Each test seeds its own channel, articles, comments or polls, either with
 * TestData and NewsDataTests helpers or with direct SQL. It then sends GET and POST requests and
 * checks the returned HTML, the redirect Location and the rows left in the database. LoggedIn,
 * WithMoney and Showok build on one another: a member that has passed review, then that member
 * with balances, then the post the charged-article prompt makes. Because each test uses a fresh
 * channel and Unique titles, its counts and absence checks only see rows that test inserted.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using DRALEVIA.Business;
using DRALEVIA.Core.Data;
using DRALEVIA.Model;
using Xunit;
using static DRALEVIA.Tests.NewsDataTests;
using static DRALEVIA.Tests.TestData;

namespace DRALEVIA.Tests
{
    /// <summary>News, comments, charged articles, polls, feedback and contributions, driven over HTTP on the started site.</summary>
    public class NewsPagesTests
    {
        /// <summary>
        /// Markup that splits an article body into separately paged parts;
        /// LongArticlePagesThroughItsParts joins three parts with it and expects one part per
        /// index.
        /// </summary>
        const string PageBreak = "<div style=\"page-break-after: always\"><span style=\"display: none\">&nbsp;</span></div>";

        /// <summary>A browser logged in as a new audited company member; its id.</summary>
        static Browser LoggedIn(out long memberId)
        {
            // The name is unique per call, so each LoggedIn gives a distinct member even when a
            // test opens two browsers.
            string name = Unique("nm");
            memberId = NewMember(name);
            // The account is set to Pass before logging in, so pages behave as they do for a
            // member that has passed review.
            new Auditing().UpdatesAuditing(memberId, "u_User", AuditingState.Pass);
            var browser = new Browser();
            // The surl field names the page to return to after login; later requests on the same
            // Browser run as this member.
            browser.Post("/login.aspx", new Dictionary<string, string> { ["username"] = name, ["userpwd"] = "secret1", ["surl"] = "/news/index.aspx" });
            return browser;
        }

        /// <summary>
        /// Contributor form fields: the body goes in "dralevia" as 正文 plus the title, the channel
        /// id goes in hidTypeId, and iscomment=1; both anonymous and member contribution tests post
        /// it.
        /// </summary>
        static Dictionary<string, string> Contribution(string title, int channel) => new Dictionary<string, string>
        {
            ["title"] = title, ["dralevia"] = "正文" + title, ["hidTypeId"] = channel.ToString(), ["newskeyword"] = "k",
            ["author"] = "作者", ["origin"] = "来源", ["areaid"] = "", ["iscomment"] = "1"
        };

        /// <summary>
        /// First column of the first row; a query that matches nothing makes Rows[0] throw rather
        /// than return null.
        /// </summary>
        static object Scalar(string sql) => SqlHelper.ExecuteTable(sql).Rows[0][0];

        /// <summary>
        /// A visitor's contribution is refused when repeated with the same title in the same
        /// channel, stays hidden until audited, and is stored with contributor -1.
        /// </summary>
        [Fact]
        public void ContributedArticleAppearsInItsChannelAndOnTheNewsHomeOnceAudited()
        {
            int channel = NewChannel();
            string title = Unique("投稿");
            using (var visitor = new Browser())
            {
                Assert.Contains("发布成功！", visitor.Post("/contributor.aspx", Contribution(title, channel)));
                Assert.Contains("所选栏目下已有雷同新闻", visitor.Post("/contributor.aspx", Contribution(title, channel)));
                Assert.DoesNotContain(title, visitor.Get("/news/channel.aspx?nt_id=" + channel));

                // The audit flag is set straight in n_News, standing in for an administrator's
                // approval; before this the channel page must not list the title.
                SqlHelper.ExecuteNonQuery("update n_News set NS_IsAuditing = 1 where NS_NewsName = N'" + title + "'");
                Assert.Contains(title, visitor.Get("/news/channel.aspx?nt_id=" + channel));
                Assert.Contains(title, visitor.Get("/news/index.aspx"));
                Assert.Equal(-1L, Convert.ToInt64(Scalar("select contributor from n_News where NS_NewsName = N'" + title + "'")));
            }
        }

        /// <summary>
        /// 21 articles in a fresh channel give two list pages, and the oldest one lands on page 2.
        /// </summary>
        [Fact]
        public void ChannelListPagesThroughItsArticles()
        {
            int channel = NewChannel();
            long first = NewArticle(channel, "x", AuditingState.Pass);
            // One article plus 20 more makes 21, which the page reports as "共21条 第1/2页".
            for (int i = 0; i < 20; i++)
                NewArticle(channel, "x", AuditingState.Pass);
            using (var visitor = new Browser())
            {
                string page1 = visitor.Get("/news/channel.aspx?nt_id=" + channel);
                Assert.Contains("共21条 第1/2页", page1);
                // The closing quote keeps an id such as 12 from matching inside 123; the oldest
                // article missing from page 1 shows newer ones are listed first.
                Assert.DoesNotContain("ns_id=" + first + "\"", page1);
                // The pager link is HTML-encoded with &amp; in the page, while the request below
                // uses a plain &.
                Assert.Contains("nt_id=" + channel + "&amp;pageindex=2", page1);
                string page2 = visitor.Get("/news/channel.aspx?nt_id=" + channel + "&pageindex=2");
                Assert.Contains("ns_id=" + first + "\"", page2);
            }
        }

        [Fact]
        public void LongArticlePagesThroughItsParts()
        {
            // With no index the first part is shown; index=2 shows only the second part, with 上一页
            // and 下一页 linking to indexes 1 and 3.
            long article = NewArticle(NewChannel(), "第一部分" + PageBreak + "第二部分" + PageBreak + "第三部分", AuditingState.Pass);
            using (var visitor = new Browser())
            {
                string first = visitor.Get("/news/content.aspx?ns_id=" + article);
                Assert.Contains("第一部分", first);
                Assert.DoesNotContain("第二部分", first);
                string second = visitor.Get("/news/content.aspx?ns_id=" + article + "&index=2");
                Assert.Contains("<div class=\"content\">第二部分</div>", second);
                Assert.Contains("ns_id=" + article + "&index=1\">上一页</a>", second);
                Assert.Contains("ns_id=" + article + "&index=3\">下一页</a>", second);
            }
        }

        [Fact]
        public void ChargedArticleAsksAVisitorToLogInAndAMemberToPay()
        {
            long article = NewArticle(NewChannel(), "收费正文", AuditingState.Pass);
            // The page below reports 7 virtual money and 3 cash, matching the last two arguments.
            Charge(article, 0, 7, 3);
            using (var visitor = new Browser())
            {
                string page = visitor.Get("/news/content.aspx?ns_id=" + article);
                Assert.Contains("至少成为会员才能查看该资讯", page);
                Assert.DoesNotContain("收费正文", page);
            }
            // A logged-in member who has not paid sees the amounts to be deducted but still not
            // the body.
            using (var member = LoggedIn(out long memberId))
            {
                string page = member.Get("/news/content.aspx?ns_id=" + article);
                Assert.Contains("将扣除虚拟货币:7", page);
                Assert.Contains("现金货币:3", page);
                Assert.DoesNotContain("收费正文", page);

                // A row in n_ChargeNewsPay records a payment, so the body then shows without any
                // deduction.
                SqlHelper.ExecuteNonQuery("insert into n_ChargeNewsPay (NS_ID, U_ID) values (" + article + ", " + memberId + ")");
                Assert.Contains("收费正文", member.Get("/news/content.aspx?ns_id=" + article));
            }
        }

        /// <summary>
        /// type=0 with nsid checks an article's charge; type=1 with ret=-1 is the no-credit outcome
        /// that sends members to user/inputmoney.aspx.
        /// </summary>
        [Fact]
        public void RedirectPageAsksAVisitorToLogInAndSendsAMemberWithoutCreditToTopUp()
        {
            long article = NewArticle(NewChannel(), "y", AuditingState.Pass);
            Charge(article, 0, 1, 1);
            using (var visitor = new Browser())
            {
                Assert.Contains("至少成为会员才能查看该资讯", visitor.Get("/news/redirect.aspx?type=0&nsid=" + article));
                Assert.Contains("user/inputmoney.aspx", visitor.Get("/news/redirect.aspx?type=1&ret=-1&old=/news/"));
            }
        }

        [Fact]
        public void CommentsShownOnTheArticleAreListed()
        {
            long article = NewArticle(NewChannel(), "z", AuditingState.Pass);
            string shown = Unique("评论"), hidden = Unique("隐藏");
            // ND_IsShow 1 is listed and 0 is not; both rows belong to the same article.
            SqlHelper.ExecuteNonQuery("insert into n_NewsDiscuss (NS_ID, ND_Content, ND_IsShow) values (" + article + ", N'" + shown + "', 1)");
            SqlHelper.ExecuteNonQuery("insert into n_NewsDiscuss (NS_ID, ND_Content, ND_IsShow) values (" + article + ", N'" + hidden + "', 0)");
            using (var visitor = new Browser())
            {
                string page = visitor.Get("/news/comment.aspx?ns_id=" + article);
                Assert.Contains(shown, page);
                Assert.DoesNotContain(hidden, page);
                // An article id 1000000 above a real one stands for a missing article; the comment
                // page must still answer 200.
                visitor.Get("/news/comment.aspx?ns_id=" + (article + 1000000));
                Assert.Equal(System.Net.HttpStatusCode.OK, visitor.Last.StatusCode);
            }
        }

        [Fact]
        public void RelatedNewsHandlerWritesTheOtherArticlesOfTheChannel()
        {
            int channel = NewChannel();
            long article = NewArticle(channel, "a", AuditingState.Pass);
            long other = NewArticle(channel, "b", AuditingState.Pass);
            using (var visitor = new Browser())
            {
                // Handler AC=xy002 returns a script wrapped in document.write that links the
                // channel's other articles by ns_id and title.
                string script = visitor.Get("/Common/webservice.ashx?AC=xy002&NewsID=" + article);
                Assert.StartsWith("document.write(", script);
                Assert.Contains("ns_id=" + other, script);
                Assert.Contains(new News().GetItem(other).Title, script);
            }
        }

        [Fact]
        public void VoteIsCountedOncePerVisitor()
        {
            string label = Unique("poll");
            SqlHelper.ExecuteNonQuery("insert into XY_Poll (P_Title, P_LabelName) values (N'问题', '" + label + "')");
            // The poll is found again by its unique label name to get the generated id.
            int poll = new Poll().GetItem(label).PollId;
            SqlHelper.ExecuteNonQuery("insert into XY_PollOption (P_ID, PO_Option) values (" + poll + ", N'是')");
            // Index 0 is the single option inserted above.
            int option = new PollOption().GetItems(poll)[0].OptionId;
            // Vote form: pollid plus the chosen option under poll_sel_{pollid}, as named in the
            // poll page's radio inputs.
            var vote = new Dictionary<string, string> { ["pollid"] = poll.ToString(), ["poll_sel_" + poll] = option.ToString() };

            using (var visitor = new Browser())
            {
                Assert.Contains("name=\"poll_sel_" + poll + "\" value=\"" + option + "\"", visitor.Get("/poll.aspx?pollid=" + poll));
                // After one vote the only option shows a count of 1 and 100%.
                Assert.Contains("<td>1</td><td>100%</td>", visitor.Post("/poll.aspx?pollid=" + poll, vote));
                // The same browser voting again is refused, while the separate browser below is
                // counted, giving Total 2.
                Assert.Contains("您已经投过票了！", visitor.Post("/poll.aspx?pollid=" + poll, vote));
            }
            using (var another = new Browser())
                another.Post("/poll.aspx?pollid=" + poll, vote);
            Assert.Equal(2, new PollOption().GetItems(poll)[0].Total);
        }

        [Fact]
        public void FeedbackIsStored()
        {
            string title = Unique("反馈");
            using (var visitor = new Browser())
                Assert.Contains("发布成功！", visitor.Post("/feedback.aspx", new Dictionary<string, string>
                {
                    ["title"] = title, ["type"] = "2", ["dralevia"] = "内容", ["Name"] = "张三", ["email"] = "a@example.com", ["telephone"] = "123"
                }));
            // The feedback row is found by its unique title to confirm the posted email was
            // stored.
            Assert.Equal("a@example.com", Scalar("select F_Email from b_Feedback where F_Title = N'" + title + "'"));
        }

        [Fact]
        public void MemberListsEditsAndDeletesTheNewsItContributed()
        {
            int channel = NewChannel();
            string title = Unique("会员稿");
            using (var member = LoggedIn(out long memberId))
            {
                Assert.Contains("发布成功！", member.Post("/contributor.aspx", Contribution(title, channel)));
                // A member's contribution stores its member id in contributor, unlike -1 for a
                // visitor; this new member has only this article.
                long id = Convert.ToInt64(Scalar("select NS_ID from n_News where contributor = " + memberId));
                Assert.Contains(title, member.Get("/user/contributenewslist.aspx"));
                // A search key matching nothing gives an empty list, "共0条".
                Assert.Contains("共0条", member.Get("/user/contributenewslist.aspx?key=" + Unique("no")));

                Assert.Contains("value=\"" + title + "\"", member.Get("/user/editnew.aspx?NS_ID=" + id));
                var edit = new Dictionary<string, string>
                {
                    ["title"] = title + "改", ["othertitle"] = "副", ["author"] = "作者", ["laiyuan"] = "来源", ["daodu"] = "导读",
                    ["dralevia"] = "新正文", ["hidTypeId"] = channel.ToString(), ["newskeyword"] = "k", ["ispinglun"] = "1"
                };
                // isflag=1 in the query string makes the post save; the edit puts the article back
                // to Wait for review.
                member.Post("/user/editnew.aspx?NS_ID=" + id + "&isflag=1", edit);
                NewsInfo edited = new News().GetItem(id);
                Assert.Equal(title + "改", edited.Title);
                Assert.Equal("新正文", edited.Content);
                Assert.Equal(AuditingState.Wait, edited.State);

                // Posting 删除 without sd_id deletes nothing and the title is still listed; with
                // sd_id the article is gone and GetItem returns null.
                Assert.Contains(title, member.Post("/user/contributenewslist.aspx", new Dictionary<string, string> { ["new"] = "删除" }));
                member.Post("/user/contributenewslist.aspx", new Dictionary<string, string> { ["new"] = "删除", ["sd_id"] = id.ToString() });
                Assert.Null(new News().GetItem(id));
            }
        }

        /// <summary>A member with 20 of virtual money and 10 of cash; its id.</summary>
        static Browser WithMoney(out long memberId)
        {
            // 20 virtual money and 10 cash, enough for a 7 + 3 charge but not for 11 cash.
            var member = LoggedIn(out memberId);
            new UserFictitiouCount().UpdateUserFictitiouCount(memberId, 20);
            KeywordPagesTests.SetBalance(memberId, 10);
            return member;
        }

        /// <summary>
        /// Order is virtual money left, then cash, matching the expected arrays such as {13, 7}.
        /// </summary>
        static decimal[] Balances(long memberId) => new[] { new UserFictitiouCount().GetItem(memberId).C_LeftMoney,
            KeywordPagesTests.Balance(memberId) };

        /// <summary>What Showok() (js/news.js) posts from the charged article's prompt; where it sends the member.</summary>
        static string Showok(Browser member, long article)
        {
            // The prompt keeps the article id and both addresses in hidden inputs NID, geturl and
            // newurl; each value is HTML-decoded, and a missing input yields an empty string.
            string page = member.Get("/news/content.aspx?ns_id=" + article);
            Func<string, string> hidden = id => WebUtility.HtmlDecode(System.Text.RegularExpressions.Regex.Match(page, "id=\"" + id + "\" value=\"([^\"]*)\"").Groups[1].Value);
            // old and new are URL-escaped into the query; the result is the redirect target in
            // Location.
            member.Post("/news/redirect.aspx?type=0&nsid=" + hidden("NID") + "&old=" + Uri.EscapeDataString(hidden("geturl"))
                + "&new=" + Uri.EscapeDataString(hidden("newurl")), new Dictionary<string, string>());
            return member.Location;
        }

        [Fact]
        public void MemberPaysOnceForAChargedArticleAndReadsIt()
        {
            long article = NewArticle(NewChannel(), "付费正文", AuditingState.Pass);
            Charge(article, 0, 7, 3);
            using (var member = WithMoney(out long memberId))
            {
                // Paying 7 and 3 from 20 and 10 leaves 13 and 7, records -3 cash and 7 virtual
                // consumption, and redirects to the article.
                Assert.Equal("/news/content.aspx?ns_id=" + article, Showok(member, article));
                Assert.Contains("<div class=\"content\">付费正文</div>", member.Get(member.Location));
                Assert.Equal(new[] { 13m, 7m }, Balances(memberId));
                Assert.Equal(-3m, Convert.ToDecimal(Scalar("select AC_Count from u_AccountConsumptionInfo where U_ID = " + memberId)));
                Assert.Equal(7m, Convert.ToDecimal(Scalar("select FC_Count from u_FictitiouConsumption where U_ID = " + memberId)));

                // Asking again for an article already paid for deducts nothing: balances stay 13
                // and 7.
                member.Post("/news/redirect.aspx?type=0&nsid=" + article, new Dictionary<string, string>());
                Assert.Contains("付费正文", member.Get("/news/content.aspx?ns_id=" + article));
                Assert.Equal(new[] { 13m, 7m }, Balances(memberId));
            }
        }

        [Fact]
        public void MemberWithoutEnoughMoneyIsSentToTopUpAndPaysNothing()
        {
            long article = NewArticle(NewChannel(), "贵的正文", AuditingState.Pass);
            // 11 cash is more than the member's 10, so nothing is deducted and the member is sent
            // to the type=1, ret=-1 page.
            Charge(article, 0, 1, 11);
            using (var member = WithMoney(out long memberId))
            {
                string location = Showok(member, article);
                Assert.StartsWith("/news/redirect.aspx?type=1&ret=-1", location);
                Assert.Contains("user/inputmoney.aspx", member.Get(location));
                Assert.Equal(new[] { 20m, 10m }, Balances(memberId));
                Assert.DoesNotContain("贵的正文", member.Get("/news/content.aspx?ns_id=" + article));
            }
        }

        [Fact]
        public void MembersCommentAndTheCommentsListOnTheCommentPageAndTheArticle()
        {
            long article = NewArticle(NewChannel(), "z", AuditingState.Pass);
            string page = "/news/comment.aspx?ns_id=" + article, first = Unique("评论"), second = Unique("评论");
            using (var one = LoggedIn(out _))
            using (var two = LoggedIn(out _))
            using (var visitor = new Browser())
            {
                // The new article starts with comments closed, so the first post is refused until
                // NS_IsAllowComment is set.
                Assert.Contains("该资讯不允许评论", one.Post(page, new Dictionary<string, string> { ["content"] = first }));
                SqlHelper.ExecuteNonQuery("update n_News set NS_IsAllowComment = 1 where NS_ID = " + article);
                Assert.Contains("name=\"content\"", one.Get(page));
                one.Post(page, new Dictionary<string, string> { ["content"] = first });
                // A stored comment redirects back to the comment page itself.
                Assert.Equal(page, one.Location);
                two.Post(page, new Dictionary<string, string> { ["content"] = second });
                // A content of only whitespace is refused as empty.
                Assert.Contains("评论内容不能为空", two.Post(page, new Dictionary<string, string> { ["content"] = " " }));

                // A visitor cannot post, and the listing offers a login link carrying surl.
                Assert.Contains("请先登录再发表评论", visitor.Post(page, new Dictionary<string, string> { ["content"] = "游客" }));
                string list = visitor.Get(page);
                Assert.Contains("login.aspx?surl=", list);
                // second is posted after first yet appears earlier, so newer comments come first.
                Assert.True(list.IndexOf(second) >= 0 && list.IndexOf(second) < list.IndexOf(first));
                // Only the two real comments are stored; the refused, blank and visitor posts
                // added no rows.
                Assert.Equal(2L, Convert.ToInt64(Scalar("select count(*) from n_NewsDiscuss where NS_ID = " + article)));

                // 资讯页加载时 GetDiscuss() 把评论页的 #discusslist 放进 #discuss
                Assert.Contains("<div id=\"discuss\" data-nsid=\"" + article + "\">", visitor.Get("/news/content.aspx?ns_id=" + article));
                Assert.Contains("\"/news/comment.aspx?ns_id=\"", visitor.Get("/js/news.js"));
                Assert.Contains("<div id=\"discusslist\">", list);
            }
        }

        [Fact]
        public void RelatedNewsLinkOpensTheArticlesFirstChannel()
        {
            int channel = NewChannel();
            long article = NewArticle(channel, "a", AuditingState.Pass);
            NewArticle(channel, "b", AuditingState.Pass);
            using (var visitor = new Browser())
            {
                string script = visitor.Get("/Common/webservice.ashx?AC=xy002&NewsID=" + article);
                // The channel link ends before a backslash or single quote, the characters that
                // close it inside the script's string.
                string link = System.Text.RegularExpressions.Regex.Match(script, @"/news/channel\.aspx\?nt_id=[^\\']*").Value;
                Assert.Equal("/news/channel.aspx?nt_id=" + channel, link);
                // The link must open the article's existing channel rather than the
                // deleted-channel message.
                Assert.DoesNotContain("频道已被删除或不存在", visitor.Get(link));
            }
        }

        [Fact]
        public void CommentPagerLeadsToTheOlderComments()
        {
            long article = NewArticle(NewChannel(), "c", AuditingState.Pass);
            string oldest = Unique("最早");
            // The oldest comment goes in first, then 20 more, pushing it off page 1 because newer
            // ones come first.
            SqlHelper.ExecuteNonQuery("insert into n_NewsDiscuss (NS_ID, ND_Content, ND_IsShow) values (" + article + ", N'" + oldest + "', 1)");
            for (int i = 0; i < 20; i++)
                SqlHelper.ExecuteNonQuery("insert into n_NewsDiscuss (NS_ID, ND_Content, ND_IsShow) values (" + article + ", N'后来', 1)");
            using (var visitor = new Browser())
            {
                string page1 = visitor.Get("/news/comment.aspx?ns_id=" + article);
                Assert.DoesNotContain(oldest, page1);
                // Browser.Href picks the 下一页 link from page 1; that page must contain the oldest
                // comment and answer 200.
                Assert.Contains(oldest, visitor.Get(Browser.Href(page1, "下一页")));
                Assert.Equal(HttpStatusCode.OK, visitor.Last.StatusCode);
            }
        }

        [Fact]
        public void RedirectPageKeepsTheSitesOwnAddresses()
        {
            long article = NewArticle(NewChannel(), "r", AuditingState.Pass);
            Charge(article, 0, 1, 1);
            using (var visitor = new Browser())
            {
                // old and new are both site-relative addresses of this site.
                string page = visitor.Get("/news/redirect.aspx?type=0&nsid=" + article + "&old=/news/index.aspx&new=" + Uri.EscapeDataString("/news/content.aspx?ns_id=" + article));
                // The login link carries the new address URL-escaped as surl, and the back link is
                // the old address as given.
                Assert.Contains("surl=/news/content.aspx%3Fns_id%3D" + article + "'", page);
                Assert.Contains("href=\" /news/index.aspx \"", page);
            }
        }
    }
}
