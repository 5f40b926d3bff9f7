/*
 * Tests keyword bidding by writing rounds and balances straight into the database with SqlHelper
 * and then driving member, visitor and administrator pages. OpenRound creates a keyword together
 * with a round that is already running, and Bid loads a round's bidding page and posts a raise.
 * SetBalance and Balance set and read a member's money, so the effect of each bid, fixed-price
 * purchase and settlement can be checked in exact amounts. The class also covers the hot-keywords
 * handler, ad-slot categories, and members' lists of won and lost rounds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using DRALEVIA.Core.Data;
using Xunit;
using static DRALEVIA.Tests.TestData;

namespace DRALEVIA.Tests
{
    /// <summary>Keyword bidding: the dictionary, rounds, members' bids, the market pages and settling.</summary>
    public class KeywordPagesTests
    {
        /// <summary>
        /// Balances are set directly so a test can choose amounts that just allow or just refuse a
        /// bid.
        /// </summary>
        internal static void SetBalance(long userId, decimal money) =>
            SqlHelper.ExecuteNonQuery(CommandType.Text, "update u_UserGradeRelation set UGR_LeftMoney=@m where U_ID=@u",
                new SqlParameter("@m", money), new SqlParameter("@u", userId));

        internal static decimal Balance(long userId) => Convert.ToDecimal(Scalar("select UGR_LeftMoney from u_UserGradeRelation where U_ID=@p", userId));

        /// <summary>A running round (base 100, steps 10..50, fixed price as given) for a new keyword.</summary>
        static long OpenRound(string keyword, decimal fixedPrice)
        {
            // The keyword row must exist first, because the round insert selects its KI_ID by
            // name.
            SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into k_KeywordInfo (KI_Name, KI_Sign) values (@p, 1)", new SqlParameter("@p", keyword));
            // The round began an hour ago and ends in a day, so it is open for bids. The base
            // price is 100, each raise must be from 10 to 50, and the put times equal the end
            // time.
            SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into k_KeywordTimes (KT_Title, KI_ID, KT_BasePrice, KT_FixedPrice, KT_BeginTime, KT_EndTime, KT_AddMin, KT_AddMax, KT_PutTime, KT_PutEndTime)" +
                " select @p, KI_ID, 100, @f, @b, @e, 10, 50, @e, @e from k_KeywordInfo where KI_Name=@p", new SqlParameter("@p", keyword),
                new SqlParameter("@f", fixedPrice), new SqlParameter("@b", DateTime.Now.AddHours(-1)), new SqlParameter("@e", DateTime.Now.AddDays(1)));
            // The title is the keyword itself, which is unique, so the round id can be read back
            // by title.
            return Convert.ToInt64(Scalar("select KT_ID from k_KeywordTimes where KT_Title=@p", keyword));
        }

        static string Bid(Browser member, long ktid, string add)
        {
            string url = "/user/keywordtimesinfo.aspx?ktid=" + ktid;
            // Loads the bidding page in the member's session before posting the raise with the
            // page's own button value.
            member.Get(url);
            return member.Post(url, new Dictionary<string, string> { ["addmoney"] = add, ["add"] = "点此加价" });
        }

        [Fact]
        public void MembersBidWithinTheStepsAndTheirBalanceAndTheMarketShowsTheLeader()
        {
            using (var a = new Browser())
            using (var b = new Browser())
            using (var visitor = new Browser())
            {
                string word = Unique("kw");
                long ktid = OpenRound(word, 0);
                long ua = NewMember(a, Unique("ka")), ub = NewMember(b, Unique("kb"));
                // b's 115 covers a first bid of 100 + 10 = 110, but not a later one.
                SetBalance(ua, 1000);
                SetBalance(ub, 115);

                Assert.Contains(word, b.Post("/user/searchkeyword.aspx", new Dictionary<string, string> { ["keyword"] = word }));
                Assert.Contains("参与竞价成功", Bid(b, ktid, "10"));
                // Raises of 5 and 60 lie outside the 10..50 step range and are refused. A raise of
                // 20 lifts 110 to 130, so b's next raise of 10 would cost 140, more than its 115.
                Assert.Contains("参与竞价失败", Bid(a, ktid, "5"));
                Assert.Contains("参与竞价失败", Bid(a, ktid, "60"));
                Assert.Contains("参与竞价成功", Bid(a, ktid, "20"));
                Assert.Contains("余额不足", Bid(b, ktid, "10"));
                Assert.Contains("<span class=\"price\">130</span>", a.Get("/user/keywordtimesinfo.aspx?ktid=" + ktid));
                // the list opens the bidding page as the pop-up whose answer sets the list's field and submits it
                string joined = b.Get("/user/keywordjoinnow.aspx");
                Assert.Contains("keywordtimesinfo.aspx?ktid=" + ktid + "\" onclick=\"window.open(this.href, 'keywordtimesinfo'", joined);
                Assert.Contains("<form method=\"post\"><input type=\"hidden\" name=\"keywordtimesinfoaddclick\">", joined);

                // The public round page lists both bidders, each in its own leader item, with the
                // top bidder a first.
                string market = visitor.Get("/keyword/info.aspx?ktid=" + ktid);
                var leaders = Regex.Matches(market, "<li class=\"leader\">(\\S+) ");
                Assert.Equal(2, leaders.Count);
                Assert.Equal(Scalar("select U_Name from u_User where U_ID=@p", ua), leaders[0].Groups[1].Value);
                Assert.Contains(word, visitor.Post("/keyword/list.aspx", new Dictionary<string, string> { ["keyword"] = word }));
            }
        }

        [Fact]
        public void HotKeywordsHandlerWritesTheMostSearchedTermsOfAModuleFirst()
        {
            // A unique module name means the handler sees only the three search terms inserted
            // here, with counts 1, 9 and 5.
            string module = Unique("m"), rare = Unique("hr"), hot = Unique("hh"), warm = Unique("hw");
            foreach (var t in new[] { Tuple.Create(rare, 1), Tuple.Create(hot, 9), Tuple.Create(warm, 5) })
                SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into b_SearchKey (SK_Name, SK_Sort, SK_Number) values (@n, @s, @c)",
                    new SqlParameter("@n", t.Item1), new SqlParameter("@s", module), new SqlParameter("@c", t.Item2));
            using (var visitor = new Browser())
            {
                string js = visitor.Get("/Common/webservice.ashx?AC=xy004&module=" + module);
                Assert.StartsWith("document.write(", js);
                Assert.Contains("seller_search.aspx?flag=" + module + "&keyword=" + hot, js);
                // The terms come out by count, most searched first: hot (9), then warm (5), then
                // rare (1).
                Assert.True(js.IndexOf(hot) < js.IndexOf(warm) && js.IndexOf(warm) < js.IndexOf(rare));
            }
        }

        [Fact]
        public void AdministratorOpensARoundAndSettlingChargesEachWinnerOnce()
        {
            using (var admin = new AdminPagesTests.Admin())
            using (var a = new Browser())
            using (var b = new Browser())
            using (var visitor = new Browser())
            {
                string word = Unique("ka"), nameA = Unique("ka");
                admin.Open("/xymanage/KeyWord/KeywordList.aspx");
                // Adding the keyword redirects back to the list; adding the same name again is
                // refused.
                admin.Submit("btadd", "tbname=" + word);
                Assert.Equal("/xymanage/KeyWord/KeywordList.aspx", admin.Location);
                admin.Open("/xymanage/KeyWord/KeywordList.aspx");
                Assert.Contains("已存在相同关键字", admin.Submit("btadd", "tbname=" + word));
                object kiid = Scalar("select KI_ID from k_KeywordInfo where KI_Name=@p", word);
                admin.Open("/xymanage/KeyWord/KeywordTimesInfo.aspx?kiid=" + kiid);
                string day = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd"), later = DateTime.Now.AddDays(2).ToString("yyyy-MM-dd");
                // The dialog sets up the same kind of round as OpenRound: base 100, steps 10 to
                // 50, no fixed price, and a start of yesterday, so bids are open.
                Assert.Contains("竞价批次初始化成功", admin.Submit("btadd", "tbkwtitle=" + word, "tbbaseprice=100", "tbfiexdprice=0", "begintime=" + day,
                    "endtime=" + later, "tbaddmin=10", "tbaddmax=50", "puttime=" + later, "putendtime=" + later));
                long ktid = Convert.ToInt64(Scalar("select KT_ID from k_KeywordTimes where KT_Title=@p", word));

                long ua = NewMember(a, nameA), ub = NewMember(b, Unique("kb"));
                SetBalance(ua, 1000);
                SetBalance(ub, 1000);
                // b bids 110, then a raises three times, to 120, 130 and 140, so a leads at 140.
                Assert.Contains("参与竞价成功", Bid(b, ktid, "10"));
                for (int i = 0; i < 3; i++)
                    Assert.Contains("参与竞价成功", Bid(a, ktid, "10"));
                Assert.Contains("<li class=\"leader\">" + nameA + " 140", visitor.Get("/keyword/info.aspx?ktid=" + ktid));

                // the three top bids are all a's: a pays 140 once, b's bid is lost
                admin.Open("/xymanage/KeyWord/KeywordTimesList.aspx?id=" + kiid);
                // The posted grid event ends the round shown in the first row, which is the only
                // round of this new keyword.
                Assert.Contains("设置竞价批次结束成功", admin.Submit(null, "__EVENTTARGET=gvlist", "__EVENTARGUMENT=end$0"));
                // a pays its top bid once (1000 − 140 = 860), and b, who was outbid, keeps all
                // 1000.
                Assert.Equal(860m, Balance(ua));
                Assert.Equal(1000m, Balance(ub));
                Assert.Contains("已经结束", admin.Open("/xymanage/KeyWord/KeywordTimesList.aspx?id=" + kiid));

                Assert.Contains(nameA, admin.Open("/xymanage/KeyWord/KeywordTimesShow.aspx?id=" + ktid));
                // Each of the four bids appears as one entry linking to the keyword.
                Assert.Equal(4, Regex.Matches(admin.Open("/xymanage/KeyWord/UsercontestTimesInfo.aspx?KT_ID=" + ktid), ">" + word + "</a>").Count);
                // Over a period around today, the round is on a's won list and on b's lost list,
                // but not on a's lost list.
                Assert.Contains(word, a.Post("/user/userkeywordinfo.aspx", Period()));
                Assert.Contains(word, b.Post("/user/keywordabortedinfo.aspx", Period()));
                Assert.DoesNotContain(word, a.Post("/user/keywordabortedinfo.aspx", Period()));
            }
        }

        [Fact]
        public void AdministratorKeepsAdSlotCategoriesAndDeletesAds()
        {
            using (var admin = new AdminPagesTests.Admin())
            {
                string root = Unique("ar"), child = Unique("ac"), ad = Unique("ad");
                Func<string, object> id = name => Scalar("select AT_ID from b_AdPlaceType where AT_Name=@p", name);
                admin.Open("/xymanage/advertising/AdPlaceType.aspx");
                admin.Submit("btadd", "tbadtypename=" + root, "tbadtypeexp=说明");
                Assert.Contains("已经存在", admin.Submit("btadd", "tbadtypename=" + root));
                admin.Open("/xymanage/advertising/AdPlaceType.aspx?Type=0&AT_ID=" + id(root));
                admin.Submit("btadd", "tbadtypename=" + child);
                Assert.Equal(id(root), Scalar("select AT_PID from b_AdPlaceType where AT_Name=@p", child));
                admin.Open("/xymanage/advertising/AdPlaceType.aspx?Type=1&AT_ID=" + id(child));
                admin.Submit("btadd", "tbadtypename=" + child + "x");

                admin.Open("/xymanage/advertising/AdPlaceTypeList.aspx");
                Assert.Contains("请先删除子类别", admin.Submit("lnkDel", AdminPagesTests.CheckboxFor(admin.Html, root) + "=on"));
                admin.Open("/xymanage/advertising/AdPlaceTypeList.aspx?AT_PID=" + id(root));
                admin.Submit("lnkDel", AdminPagesTests.CheckboxFor(admin.Html, child + "x") + "=on");
                Assert.Equal(0, Convert.ToInt32(Scalar("select count(*) from b_AdPlaceType where AT_PID=@p", id(root))));

                SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into b_AdInfo (AP_ID, AD_Name) values (0, @p)", new SqlParameter("@p", ad));
                admin.Open("/xymanage/advertising/AdList.aspx");
                admin.Submit("lnkDel", AdminPagesTests.CheckboxFor(admin.Html, ad) + "=on");
                Assert.Equal(0, Convert.ToInt32(Scalar("select count(*) from b_AdInfo where AD_Name=@p", ad)));
            }
        }

        /// <summary>
        /// A search period from yesterday to tomorrow, which covers rounds ended during a test.
        /// </summary>
        static Dictionary<string, string> Period() => new Dictionary<string, string>
            { ["begintime"] = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd"), ["endtime"] = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd") };

        [Fact]
        public void FixedPriceEndsTheRoundChargingTheBuyerOnceAndMailingIt()
        {
            using (var a = new Browser())
            using (var b = new Browser())
            {
                string word = Unique("kf");
                // The round's fixed price is 300, against a base of 100.
                long ktid = OpenRound(word, 300);
                string name = Unique("kf");
                long ua = NewMember(a, name), ub = NewMember(b, Unique("kg"));
                SetBalance(ua, 1000);
                SetBalance(ub, 1000);
                string mails = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../007_Web/App_Data/mail");

                // a bids 110 and b bids 120, and then a buys at the fixed price.
                Assert.Contains("参与竞价成功", Bid(a, ktid, "10"));
                Assert.Contains("参与竞价成功", Bid(b, ktid, "10"));
                string url = "/user/keywordtimesinfo.aspx?ktid=" + ktid;
                Assert.Contains("一口价竞价成功", a.Post(url, new Dictionary<string, string> { ["fiexd"] = "一口价" }));
                // the three top bids are a's 300, b's 120 and a's 110: each member pays its best bid once
                Assert.Equal(700m, Balance(ua));
                Assert.Equal(880m, Balance(ub));
                // The consumption records for a add up to a single charge of −300.
                Assert.Equal(-300m, Convert.ToDecimal(Scalar("select sum(AC_Count) from u_AccountConsumptionInfo where U_ID=@p", ua)));
                // Once the fixed-price purchase has ended the round, b's bid is refused and its
                // balance stays at 880.
                Assert.Contains("参与竞价失败", Bid(b, ktid, "10"));
                Assert.Equal(880m, Balance(ub));
                // One of the files in the site's mail folder is addressed to the buyer's member
                // name at example.com.
                Assert.Contains(System.IO.Directory.GetFiles(mails), f => System.IO.File.ReadAllText(f).Contains("To: " + name + "@example.com"));

                Assert.Contains(word, a.Post("/user/userkeywordinfo.aspx", Period()));
                // The ended round no longer appears in the list of rounds the member is bidding
                // in.
                Assert.DoesNotContain(word, a.Get("/user/keywordjoinnow.aspx"));
            }
        }
    

        [Fact]
        public void WithOnlyAnEndDateTheMembersWonAndLostRoundsThatEndedBeforeItAreListed()
        {
            using (var member = new Browser())
            {
                long u = NewMember(member, Unique("ke"));
                // a round that ended the given number of days ago, bid on by the member and won by winner (or by nobody)
                Func<int, long, string> round = (endedDaysAgo, winner) =>
                {
                    string title = Unique("kr");
                    // KI_ID is 0, the round is marked ended, and U_ID1 is the winner, where 0
                    // means nobody won.
                    SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into k_KeywordTimes (KT_Title, KI_ID, KT_BeginTime, KT_EndTime, KT_PutTime, KT_PutEndTime, KT_EndSign, U_ID1)" +
                        " values (@t, 0, @e, @e, @e, @e, 1, @w)", new SqlParameter("@t", title), new SqlParameter("@e", DateTime.Now.AddDays(-endedDaysAgo)), new SqlParameter("@w", winner));
                    // The member has one bid of 110 on each round, so every round counts as one it
                    // took part in.
                    SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into k_UserContestTimes (KT_ID, U_ID, UT_Money) select KT_ID, @u, 110 from k_KeywordTimes where KT_Title=@t",
                        new SqlParameter("@u", u), new SqlParameter("@t", title));
                    return title;
                };
                // Rounds ended ten days ago fall before the end date of five days ago; those ended
                // a day ago fall after it and must be left out.
                string wonBefore = round(10, u), lostBefore = round(10, 0);
                round(1, u);
                round(1, 0);
                // begintime is sent empty, so the lists are filtered by the end date alone and
                // each shows one round.
                var endOnly = new Dictionary<string, string> { ["begintime"] = "", ["endtime"] = DateTime.Now.AddDays(-5).ToString("yyyy-MM-dd") };

                string won = member.Post("/user/userkeywordinfo.aspx", endOnly);
                Assert.Contains("已成功竞价1个关键字", won);
                Assert.Contains(wonBefore, won);
                string lost = member.Post("/user/keywordabortedinfo.aspx", endOnly);
                Assert.Contains("中有1个关键字没有竞价成功", lost);
                Assert.Contains(lostBefore, lost);
            }
        }

        [Fact]
        public void ARefusedBidLinksBackToTheRoundsBiddingPage()
        {
            using (var member = new Browser())
            {
                string word = Unique("kw");
                long ktid = OpenRound(word, 0);
                NewMember(member, Unique("kr"));
                string url = "/user/keywordtimesinfo.aspx?ktid=" + ktid;
                member.Get(url);
                // A fixed-price purchase on a round where the member has no bids is refused.
                string refused = member.Post(url, new Dictionary<string, string> { ["fiexd"] = "一口价" });
                Assert.Contains("参与竞价失败", refused);
                // The link in the refusal is absolute, so only its path and query are passed to
                // the Browser. Following it lands on the round's bidding page, and the next lines
                // check that.
                member.Get(new Uri(Regex.Match(refused, "href=\"([^\"]*/user/keywordinfo\\.aspx[^\"]*)\"").Groups[1].Value).PathAndQuery);
                Assert.Equal(url, member.Location);
                Assert.Contains(word, member.Get(member.Location));
            }
        }
    }
}
