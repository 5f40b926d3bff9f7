/*
 * Tests of the member centre: each test logs members in through their own Browser, which keeps
 * separate cookies, and seeds rows straight into the database with SqlHelper and Auditing. It then
 * fetches the centre pages and checks what they show by counting rows, tab counters and pager
 * totals with regular expressions. After posting to those pages it reads the tables back. Kind
 * holds one lead module's table, column and button names, and Kinds maps each module name, also
 * sent as the ename query value, to its Kind. AddLead, Url and Press build the data and requests
 * that the lead test and the info type test share.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text.RegularExpressions;
using DRALEVIA.Business;
using DRALEVIA.Core.Data;
using DRALEVIA.Model;
using Xunit;
using static DRALEVIA.Tests.TestData;

namespace DRALEVIA.Tests
{
    /// <summary>The company member's own leads, brands, favourites and join requests in the member centre.</summary>
    public class CentrePagesTests
    {
        /// <summary>
        /// The names that let the same test run against each lead module's table and pages.
        /// </summary>
        class Kind
        {
            /// <summary>
            /// Button is the form field name that carries pause, enable and delete, and Refresh is
            /// the refresh button's field name. Refresh is null where the module's pages have no
            /// refresh, and then the test skips that step. ExtraCols and ExtraValues are appended
            /// as written to the insert in AddLead, so each must start with a comma.
            /// </summary>
            public string Table, Id, Title, End, Pause, Publish, Days, Button, Refresh, ExtraCols = "", ExtraValues = "";
            /// <summary>
            /// Four tab pages in a fixed order: published and current, waiting for audit, refused,
            /// and expired.
            /// </summary>
            public string[] Tabs;
            // the tab whose delete keeps only the member's own ids (-1: no page of the module checks)
            public int Guarded;
        }

        /// <summary>
        /// Some modules share names: service uses "surrogate" for both Button and Refresh, offer
        /// and machining share every column name, and exhibition fills its two extra date columns
        /// with getdate().
        /// </summary>
        static readonly Dictionary<string, Kind> Kinds = new Dictionary<string, Kind>
        {
            ["offer"] = new Kind { Table = "i_Supply", Id = "SD_ID", Title = "SD_Title", End = "SD_EndDate", Pause = "SD_IsSupply", Publish = "SD_PublishDate",
                Days = "SD_UseFulDate", Button = "Supply", Refresh = "refurbish", Guarded = 0,
                Tabs = new[] { "supplylist", "supplyisauditing", "supplynotauditing", "supplylistdated" } },
            ["machining"] = new Kind { Table = "i_Demand", Id = "SD_ID", Title = "SD_Title", End = "SD_EndDate", Pause = "SD_IsSupply", Publish = "SD_PublishDate",
                Days = "SD_UseFulDate", Button = "Supply", Refresh = "refurbish", Guarded = 1,
                Tabs = new[] { "buylist", "buylistisauditing", "buylistnotauditing", "buylistdated" } },
            ["investment"] = new Kind { Table = "i_InviteBusinessmanInfo", Id = "IBI_ID", Title = "IBI_Title", End = "IBI_EndTime", Pause = "IBI_Pause",
                Publish = "IBI_PublishDate", Days = "IBI_UseFulDate", Button = "business", Refresh = "refurbish", Guarded = -1,
                Tabs = new[] { "businesslist", "businessisauditinglist", "businessnotaudtiinglist", "businessdated" } },
            ["service"] = new Kind { Table = "i_ServiceInfo", Id = "S_ID", Title = "S_Title", End = "S_EndTime", Pause = "S_Pause", Publish = "S_AddTime",
                Days = "S_UseFulDate", Button = "surrogate", Refresh = "surrogate", Guarded = -1,
                Tabs = new[] { "surrogatelist", "surrogateisauditinglist", "surrogatenotauditinglist", "servicelistdated" } },
            ["exhibition"] = new Kind { Table = "i_ShowInfo", Id = "SHI_ID", Title = "SHI_Title", End = "SHI_InfoEndTime", Pause = "SHI_Pause", Publish = "SHI_AddTime",
                Days = "SHI_EndDate", Button = "show", Refresh = null, Guarded = 0, ExtraCols = ", SHI_BeginTime, SHI_EndTime", ExtraValues = ", getdate(), getdate()",
                Tabs = new[] { "showlist", "showisauditing", "shownotauditing", "exhibitionlistdated" } }
        };

        /// <summary>
        /// The number of listed rows, counted by their class attribute.
        /// </summary>
        static int Rows(string page) => Regex.Matches(page, "class=\"row\"").Count;

        /// <summary>
        /// The numbers in the tab labels, in the order the page prints them.
        /// </summary>
        static int[] TabCounts(string page) =>
            Regex.Matches(page, "<span class=\"count\">(\\d+)</span>").Cast<Match>().Select(m => int.Parse(m.Groups[1].Value)).ToArray();

        /// <summary>
        /// The pager's total of items; int.Parse throws FormatException when the page has no "共N条"
        /// text.
        /// </summary>
        static int PagerTotal(string page) => int.Parse(Regex.Match(page, "共(\\d+)条").Groups[1].Value);

        /// <summary>
        /// The column name and table are concatenated into the SQL, and only the id is a parameter.
        /// </summary>
        static object Cell(Kind k, string column, long id) => Scalar("select " + column + " from " + k.Table + " where " + k.Id + "=@p", id);

        /// <summary>A lead of the member, published a day ago, ending in endDays days, in the given audit state.</summary>
        static long AddLead(Kind k, long userId, string title, int endDays, AuditingState state)
        {
            // Useful days are always 30 and publish time is one day ago. A negative endDays yields
            // a lead whose end date has already passed, which the expired tab lists.
            SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into " + k.Table + " (U_ID, " + k.Title + ", " + k.End + ", " + k.Publish + ", " + k.Days + k.ExtraCols +
                ") values (@u, @t, @e, @d, 30" + k.ExtraValues + ")", new SqlParameter("@u", userId), new SqlParameter("@t", title),
                new SqlParameter("@e", DateTime.Now.AddDays(endDays)), new SqlParameter("@d", DateTime.Now.AddDays(-1)));
            // The id is found again by title, so the title must be unique; Unique gives that.
            long id = Convert.ToInt64(Scalar("select " + k.Id + " from " + k.Table + " where " + k.Title + "=@p", title));
            // The audit state is set after the insert, as it needs the new id.
            new Auditing().UpdatesAuditing(id, k.Table, state);
            return id;
        }

        /// <summary>
        /// For example, offer at tab 2 gives "/user/supplynotauditing.aspx?ename=offer".
        /// </summary>
        static string Url(Kind k, int tab, string module) => "/user/" + k.Tabs[tab] + ".aspx?ename=" + module;

        /// <summary>Ticks the lead on a tab page and presses the button given as "field=value".</summary>
        static string Press(Browser browser, Kind k, int tab, string module, string button, long id)
        {
            // The page is fetched before the post, so the post goes to the same URL with that page
            // as its referer.
            string url = Url(k, tab, module);
            browser.Get(url);
            // The ticked id is always sent as SD_ID, whatever the Kind's id column is. The button
            // text is split at its '=' into field name and value, so "Supply=暂停" posts Supply=暂停.
            return browser.Post(url, new Dictionary<string, string> { ["SD_ID"] = id.ToString(), [button.Split('=')[0]] = button.Split('=')[1] });
        }

        [Theory]
        [InlineData("offer")]
        [InlineData("machining")]
        [InlineData("investment")]
        [InlineData("service")]
        [InlineData("exhibition")]
        public void MemberManagesItsLeadsUnderTheTabsOfTheirAuditStateAndDate(string module)
        {
            Kind k = Kinds[module];
            // Two browsers hold two separate logins: the owner and a second member who must not
            // touch the owner's leads.
            using (var me = new Browser())
            using (var other = new Browser())
            {
                long userId = NewMember(me, Unique("cm"));
                NewMember(other, Unique("co"));
                // Leads 0 and 3 are both passed, but lead 3 ends two days ago, so it belongs on
                // the expired tab.
                var states = new[] { AuditingState.Pass, AuditingState.Wait, AuditingState.NoPass, AuditingState.Pass };
                var titles = states.Select(s => Unique(module)).ToArray();
                var ids = titles.Select((t, i) => AddLead(k, userId, t, i == 3 ? -2 : 30, states[i])).ToArray();

                // Each tab must show only its own lead, one row, and all four counters at 1.
                for (int tab = 0; tab < 4; tab++)
                {
                    string page = me.Get(Url(k, tab, module));
                    for (int i = 0; i < 4; i++)
                        Assert.Equal(i == tab, page.Contains(titles[i]));
                    Assert.Equal(new[] { 1, 1, 1, 1 }, TabCounts(page));
                    Assert.Equal(1, Rows(page));
                }

                // Pausing must store false in the Pause column and show 已暂停 on the list. Enabling
                // stores true again.
                Press(me, k, 0, module, k.Button + "=暂停", ids[0]);
                Assert.False(Convert.ToBoolean(Cell(k, k.Pause, ids[0])));
                Assert.Contains("已暂停", me.Get(Url(k, 0, module)));
                Press(me, k, 0, module, k.Button + "=启用", ids[0]);
                Assert.True(Convert.ToBoolean(Cell(k, k.Pause, ids[0])));

                if (k.Refresh != null)
                {
                    // Refresh must move the publish time, stored as a day ago, to within the last
                    // hour.
                    Assert.Contains("刷新成功", Press(me, k, 0, module, k.Refresh + "=刷新", ids[0]));
                    Assert.True(Convert.ToDateTime(Cell(k, k.Publish, ids[0])) > DateTime.Now.AddHours(-1));
                }
                // Reposting from the expired tab brings lead 3 back onto the first tab.
                Press(me, k, 3, module, "setadd=重发", ids[3]);
                Assert.Contains(titles[3], me.Get(Url(k, 0, module)));

                // The second member posts a delete for a lead on the guarded tab. The row must
                // keep its title, that is, still exist.
                if (k.Guarded >= 0)
                {
                    Press(other, k, k.Guarded, module, k.Button + "=删除", ids[k.Guarded]);
                    Assert.Equal(titles[k.Guarded], Cell(k, k.Title, ids[k.Guarded]));
                }
                // The owner's own delete of the refused lead removes the row. The counters become
                // 2,1,0,0: leads 0 and 3 on the first tab, and nothing left refused or expired.
                Press(me, k, 2, module, k.Button + "=删除", ids[2]);
                Assert.Equal(0, Convert.ToInt32(Scalar("select count(*) from " + k.Table + " where " + k.Id + "=@p", ids[2])));
                Assert.Equal(new[] { 2, 1, 0, 0 }, TabCounts(me.Get(Url(k, 0, module))));
            }
        }

        [Fact]
        public void MemberListsOnlyItsLeadsOfTheChosenInfoTypeOnEveryPage()
        {
            Kind k = Kinds["offer"];
            using (var me = new Browser())
            {
                long userId = NewMember(me, Unique("ty"));
                string exchange = Unique("ty");
                // One lead is marked SD_Flag=2, shown as Exchange. The 21 others are left as
                // inserted, and the filter on type 1 counts them.
                SqlHelper.ExecuteNonQuery(CommandType.Text, "update i_Supply set SD_Flag=2 where SD_ID=@p", new SqlParameter("@p", AddLead(k, userId, exchange, 30, AuditingState.Pass)));
                for (int i = 0; i < 21; i++)
                    AddLead(k, userId, Unique("ty"), 30, AuditingState.Pass);
                string page = me.Get(Url(k, 0, "offer"));
                Assert.Contains("<option value=\"all\">全部</option><option value=\"1\">Supply</option><option value=\"2\">Exchange</option>", page);
                // A search with type 1 and an empty key must report 21 items in the pager.
                page = me.Post(Url(k, 0, "offer"), new Dictionary<string, string> { ["infotype"] = "1", ["key"] = "", ["submit_search"] = "查询" });
                Assert.Equal(21, PagerTotal(page));
                // Following the next-page link must keep the filter: the same total, type 1 still
                // selected, and the Exchange lead absent.
                page = me.Get(Browser.Href(page, "下一页"));
                Assert.Equal(21, PagerTotal(page));
                Assert.Contains("<option value=\"1\" selected>", page);
                Assert.DoesNotContain(exchange, page);
            }
        }

        [Fact]
        public void MemberAddsEditsAndDeletesItsBrandsSeenUnderTheirAuditState()
        {
            using (var me = new Browser())
            using (var other = new Browser())
            {
                long meId = NewMember(me, Unique("bm"));
                NewMember(other, Unique("bo"));
                var titles = new[] { Unique("br"), Unique("br"), Unique("br") };
                var ids = new long[3];
                for (int i = 0; i < 3; i++)
                {
                    // Each brand is added through the form and found again by its name, which the
                    // table stores in B_Type.
                    Assert.Contains("name=\"txtname\"", me.Get("/user/brandadd.aspx"));
                    Assert.Contains("添加成功", me.PostMultipart("/user/brandadd.aspx", new Dictionary<string, string> { ["supplyid"] = "1", ["txtname"] = titles[i], ["txtsm"] = "说明" }));
                    ids[i] = Convert.ToInt64(Scalar("select B_ID from u_Barnd where B_Type=@p", titles[i]));
                }
                // a grade of three brands in 30 days refuses the fourth without storing it
                SqlHelper.ExecuteNonQuery(CommandType.Text, "update u_User set UG_ID=" + ShopPagesTests.NewGrade("UGP_LimitDate, UGP_InfoNum", "30, 3") + " where U_ID=" + meId);
                // The refusal message must appear and the count must stay at 3.
                Assert.Contains("天内发布3条信息", me.PostMultipart("/user/brandadd.aspx", new Dictionary<string, string> { ["supplyid"] = "1", ["txtname"] = Unique("br"), ["txtsm"] = "说明" }));
                Assert.Equal(3, Convert.ToInt32(Scalar("select count(*) from u_Barnd where U_ID=@p", meId)));
                // Brand 0 keeps the state it was added with, which the first tab and the info page
                // must show as passed. The other two are moved to waiting and refused.
                new Auditing().UpdatesAuditing(ids[1], "u_Barnd", AuditingState.Wait);
                new Auditing().UpdatesAuditing(ids[2], "u_Barnd", AuditingState.NoPass);
                string[] tabs = { "brandlist", "barndisauditinglist", "barndnotauditinglist" };
                for (int tab = 0; tab < 3; tab++)
                {
                    string page = me.Get("/user/" + tabs[tab] + ".aspx");
                    for (int i = 0; i < 3; i++)
                        Assert.Equal(i == tab, page.Contains(titles[i]));
                    Assert.Equal(new[] { 1, 1, 1 }, TabCounts(page));
                    Assert.Equal(1, Rows(page));
                }
                Assert.Contains("已通过", me.Get("/user/brandinfo.aspx?B_ID=" + ids[0]));

                string edit = "/user/brandupdate.aspx?B_ID=" + ids[0];
                // Another member opening the edit page gets the same message as for a missing
                // brand.
                Assert.Contains("信息不存在或已经删除", other.Get(edit));
                Assert.Contains("value=\"" + titles[0] + "\"", me.Get(edit));
                Assert.Contains("修改成功", me.PostMultipart(edit, new Dictionary<string, string> { ["supplyid"] = "1", ["txtname"] = titles[0] + "改", ["txtsm"] = "新说明" }));
                Assert.Equal(titles[0] + "改", Scalar("select B_Type from u_Barnd where B_ID=@p", ids[0]));

                other.Get("/user/brandlist.aspx");
                // A delete posted by another member fails, while the owner's delete of the same id
                // succeeds and removes the row.
                Assert.Contains("删除失败", other.Post("/user/brandlist.aspx", new Dictionary<string, string> { ["sd_id"] = ids[0].ToString(), ["barnd"] = "删除" }));
                Assert.Contains("删除成功", me.Post("/user/brandlist.aspx", new Dictionary<string, string> { ["sd_id"] = ids[0].ToString(), ["barnd"] = "删除" }));
                Assert.Equal(0, Convert.ToInt32(Scalar("select count(*) from u_Barnd where B_ID=@p", ids[0])));
            }
        }

        /// <summary>
        /// Fa_InfoID is always 1. Only the table name, which picks the list a favourite appears on,
        /// and the title vary.
        /// </summary>
        static void AddFavorite(long userId, string table, string title) =>
            SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into u_Favorite (U_ID, Fa_TabName, Fa_InfoID, Fa_Title) values (@u, @t, 1, @n)",
                new SqlParameter("@u", userId), new SqlParameter("@t", table), new SqlParameter("@n", title));

        [Fact]
        public void FavouritesAreListedByKindAndOnlyTheOwnerDeletesThem()
        {
            using (var me = new Browser())
            using (var other = new Browser())
            {
                long userId = NewMember(me, Unique("fm"));
                string supply = Unique("fs"), demand = Unique("fd"), news = Unique("fn");
                AddFavorite(userId, "i_Supply", supply);
                AddFavorite(userId, "i_Demand", demand);
                AddFavorite(userId, "n_News", news);
                AddFavorite(NewMember(other, Unique("fo")), "i_Supply", Unique("fx"));
                // favoritelist shows supplies only, the business list shows supplies and demands,
                // and the other list shows news. The second member's supply favourite must not add
                // a row to the owner's lists.
                var expected = new Dictionary<string, string[]>
                {
                    ["favoritelist"] = new[] { supply }, ["favoriteallbusinesslist"] = new[] { supply, demand }, ["favoriteotherlist"] = new[] { news }
                };
                foreach (var list in expected)
                {
                    string page = me.Get("/user/" + list.Key + ".aspx");
                    Assert.All(list.Value, title => Assert.Contains(title, page));
                    Assert.Equal(list.Value.Length, Rows(page));
                    Assert.Equal(list.Value.Length, PagerTotal(page));
                }

                string id = Scalar("select Fa_ID from u_Favorite where Fa_Title=@p", supply).ToString();
                // The second member's delete post must leave the owner's favourite listed. Only
                // the owner's own delete removes it.
                other.Get("/user/favoritelist.aspx");
                other.Post("/user/favoritelist.aspx", new Dictionary<string, string> { ["sd_id"] = id, ["buy"] = "删除" });
                Assert.Contains(supply, me.Get("/user/favoritelist.aspx"));
                Assert.Contains("删除成功", me.Post("/user/favoritelist.aspx", new Dictionary<string, string> { ["sd_id"] = id, ["buy"] = "删除" }));
                Assert.Equal(0, Rows(me.Get("/user/favoritelist.aspx")));
            }
        }

        [Fact]
        public void PublisherReadsAndDeletesTheJoinRequestsItReceives()
        {
            using (var publisher = new Browser())
            using (var applicant = new Browser())
            using (var stranger = new Browser())
            {
                long publisherId = NewMember(publisher, Unique("jp"));
                string applicantName = Unique("ja");
                long applicantId = NewMember(applicant, applicantName);
                NewMember(stranger, Unique("js"));
                string title = Unique("join");
                // The request is stored with the publisher as InfoUserID and the applicant as
                // UserID.
                SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into XY_OnlineJoin (InvestmentID, InfoUserID, UserID, Title, InfoContent, AreaNames) values (1, @p, @a, @t, '想加盟', '深圳')",
                    new SqlParameter("@p", publisherId), new SqlParameter("@a", applicantId), new SqlParameter("@t", title));
                long id = Convert.ToInt64(Scalar("select ID from XY_OnlineJoin where Title=@p", title));

                string list = publisher.Get("/user/joinlist.aspx");
                Assert.Contains(title, list);
                Assert.Contains("未查看", list);
                Assert.Equal(1, Rows(list));
                Assert.Equal(1, PagerTotal(list));

                // A member who is neither party is refused the request page.
                Assert.Contains("您没有权限查看该条信息", stranger.Get("/user/joinshow.aspx?ID=" + id));
                string show = publisher.Get("/user/joinshow.aspx?ID=" + id);
                Assert.Contains("想加盟", show);
                // The applicant's company name comes from the enterprisename that NewMember
                // registers.
                Assert.Contains("公司" + applicantName, show);
                // After the publisher opens the request, the list marks it 已查看 instead of 未查看.
                Assert.Contains("已查看", publisher.Get("/user/joinlist.aspx"));

                // The request is ticked through the ckid field. The posts use the default referer,
                // which is the list page itself.
                Assert.Contains("删除成功", publisher.Post("/user/joinlist.aspx", new Dictionary<string, string> { ["ckid"] = id.ToString(), ["message"] = "删除" }));
                Assert.Equal(0, Rows(publisher.Get("/user/joinlist.aspx")));
            }
        }
    }
}
