using System;
using System.Data;
using DRALEVIA.Business;
using DRALEVIA.Configuration;
using DRALEVIA.Core;
using DRALEVIA.Core.Data;
using DRALEVIA.Model;
using Xunit;

namespace DRALEVIA.Tests
{
    /// <summary>News, channels and charged articles, stored in the database.</summary>
    public class NewsDataTests
    {
        internal static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 10);

        /// <summary>A company member of the lowest grade; password "secret1".</summary>
        internal static long NewMember(string name)
        {
            var reg = new UserRegInfo
            {
                LoginName = name,
                Password = SecurityUtil.MD5("secret1", Security.Instance.Md5value),
                Question = "question",
                Answer = "answer1",
                Email = name + "@example.com",
                Type = true
            };
            Assert.Equal(ResisterUserReturnValue.Success,
                new UserReg().Register(reg, new DRALEVIA.Model.UserInfo { Name = "公司" + name, AreaId = 201 }, null, out long id));
            return id;
        }

        /// <summary>A new channel's id.</summary>
        internal static int NewChannel()
        {
            string name = Unique("频道");
            SqlHelper.ExecuteNonQuery("insert into n_NewsTitleInfo (NT_Name) values (N'" + name + "')");
            return Convert.ToInt32(SqlHelper.ExecuteTable("select NT_ID from n_NewsTitleInfo where NT_Name = N'" + name + "'").Rows[0][0]);
        }

        /// <summary>An article in a channel, audited or waiting; its id.</summary>
        internal static long NewArticle(int channel, string content, AuditingState state)
        {
            var info = new NewsInfo { Title = Unique("资讯"), Content = content, TypeIds = "," + channel + ",", State = state, AddTime = DateTime.Now.ToString() };
            Assert.True(new News().Insert(info, out long id) >= 0);
            return id;
        }

        internal static void Charge(long newsId, int visitPopedom, int webMoney, int money)
        {
            SqlHelper.ExecuteNonQuery("insert into n_ChargeNews (NS_ID, CN_VisitPopedom, CN_ConsumeWebMoney, CN_ConsumeMoney) values ("
                + newsId + ", " + visitPopedom + ", " + webMoney + ", " + money + ")");
        }

        [Fact]
        public void ArticleWithTheSameTitleInTheSameChannelIsRefused()
        {
            int channel = NewChannel();
            var info = new NewsInfo { Title = Unique("标题"), Content = "正文", TypeIds = "," + channel + "," };
            var news = new News();
            Assert.True(news.Insert(info, out long first) >= 0);
            Assert.Equal(-1, news.Insert(info, out _));
            info.TypeIds = "," + NewChannel() + ",";
            Assert.True(news.Insert(info, out long other) >= 0);
            Assert.NotEqual(first, other);

            NewsInfo read = news.GetItem(first);
            Assert.Equal(info.Title, read.Title);
            Assert.Equal(AuditingState.Wait, read.State);
            Assert.Equal(2, news.Delete(first + "," + other));
            Assert.Null(news.GetItem(first));
        }

        [Fact]
        public void RelatedNewsAreTheOtherAuditedArticlesOfTheFirstChannel()
        {
            int channel = NewChannel();
            long article = NewArticle(channel, "a", AuditingState.Pass);
            long related = NewArticle(channel, "b", AuditingState.Pass);
            NewArticle(channel, "c", AuditingState.Wait);
            NewArticle(NewChannel(), "d", AuditingState.Pass);

            DataTable dt = new News().GetAboutNews(article, 5);
            Assert.Single(dt.Rows);
            Assert.Equal(related, Convert.ToInt64(dt.Rows[0]["ns_id"]));
            Assert.Equal(new NewsTitles().GetItem(channel).NT_Name, dt.Rows[0]["NT_Name"]);
        }

        [Fact]
        public void FreeArticleIsOpenToEveryone()
        {
            long article = NewArticle(NewChannel(), "free", AuditingState.Pass);
            Assert.Equal(0, new ChargeNews().GetIsCharged(0, article, out int webMoney, out int money));
            Assert.Equal(0, webMoney + money);
        }

        [Fact]
        public void ChargedArticleAsksVisitorsToLogInAndMembersToPayUntilTheyHavePaid()
        {
            long article = NewArticle(NewChannel(), "charged", AuditingState.Pass);
            Charge(article, 0, 5, 2);
            var charge = new ChargeNews();

            Assert.Equal(-3, charge.GetIsCharged(0, article, out int webMoney, out int money));
            Assert.Equal(5, webMoney);
            Assert.Equal(2, money);

            long member = NewMember(Unique("cn"));
            Assert.Equal(0, charge.GetIsCharged(member, article, out webMoney, out money));
            Assert.Equal(5, webMoney);

            SqlHelper.ExecuteNonQuery("insert into n_ChargeNewsPay (NS_ID, U_ID) values (" + article + ", " + member + ")");
            Assert.Equal(1, charge.GetIsCharged(member, article, out _, out _));
        }

        [Fact]
        public void MemberBelowTheGradeTheArticleAsksForMayNotReadIt()
        {
            long article = NewArticle(NewChannel(), "grade", AuditingState.Pass);
            long member = NewMember(Unique("cg"));
            Charge(article, new UserReg().GetItem(member).GradeId + 1, 1, 0);
            Assert.Equal(-2, new ChargeNews().GetIsCharged(member, article, out _, out _));
        }
    }
}
