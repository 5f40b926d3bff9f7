/*
 * Exercises the lead business classes directly against the database, without going through the web
 * pages. Tests create rows through Insert and read them back through GetItem, or through counts on
 * the XYV_ views via Utils.GetTotalRecotd. Auditing.UpdatesAuditing moves rows between audit
 * states. WithLeadAuditing rewrites webinfo.config around an action and restores the file
 * afterwards, so the chosen audit setting holds only while that action runs.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using DRALEVIA.Business;
using DRALEVIA.Configuration;
using DRALEVIA.Core.Data;
using DRALEVIA.Model;
using Xunit;
using static DRALEVIA.Tests.TestData;

namespace DRALEVIA.Tests
{
    /// <summary>Trade leads through the business classes: the audit rule, refused posts, each module's fields, categories.</summary>
    public class LeadDataTests
    {
        /// <summary>
        /// The hash is cast to long before Math.Abs. The int overload would throw for int.MinValue,
        /// while the long overload returns 2147483648.
        /// </summary>
        static long NewUserId() => Math.Abs((long)Guid.NewGuid().GetHashCode());

        /// <summary>
        /// Every field gets a fixed value so tests can compare what GetItem returns. SortID
        /// defaults to category 1.
        /// </summary>
        static SupplyInfo NewSupply(long userId, string title, long sortId = 1) => new SupplyInfo
        {
            UserID = userId, Title = title, InfoContent = "说明", SortID = sortId, InfoType = 1,
            EndTime = DateTime.Now.AddDays(30), UseFulDate = 30, Price = 12.5m, Unit = "台", LeastNum = 2, CountNum = 100
        };

        /// <summary>Runs the action with webinfo.config's InsertInfoAuditingType set as given.</summary>
        static void WithLeadAuditing(bool on, Action action)
        {
            string path = WebInfo.FilePath;
            string original = File.ReadAllText(path);
            try
            {
                // Only the exact text <InsertInfoAuditingType>false< is replaced, so the switch
                // works only if the file holds false at that moment. The assert below confirms the
                // new value was read.
                File.WriteAllText(path, original.Replace("<InsertInfoAuditingType>false<", "<InsertInfoAuditingType>" + (on ? "true" : "false") + "<"));
                // The write time is moved ahead by 1 second for on and 2 for off, so back-to-back
                // rewrites never share a timestamp. The next line then checks that
                // WebInfo.Instance reports the requested value.
                File.SetLastWriteTimeUtc(path, DateTime.UtcNow.AddSeconds(on ? 1 : 2));
                Assert.Equal(on, WebInfo.Instance.InsertInfoAuditingType);
                action();
            }
            finally
            {
                // Restores the original text even when the assert or the action throws.
                File.WriteAllText(path, original);
            }
        }

        [Fact]
        public void NewLeadWaitsForReviewOnlyWhereTheSiteAuditsNewLeads()
        {
            long user = NewUserId();
            var supply = new Supply();
            // With auditing off, a new lead is passed straight away.
            WithLeadAuditing(false, () =>
            {
                Assert.Equal(1, supply.Insert(NewSupply(user, Unique("open")), out long id));
                Assert.Equal(AuditingState.Pass, supply.GetItem(id).State);
            });
            WithLeadAuditing(true, () =>
            {
                Assert.Equal(1, supply.Insert(NewSupply(user, Unique("held")), out long id));
                Assert.Equal(AuditingState.Wait, supply.GetItem(id).State);
                // A held lead has no audit values in XYV_Supply yet: both AuditingState and
                // A_IsAudited are null.
                Assert.Equal(1, DRALEVIA.Business.Utils.GetTotalRecotd("XYV_Supply", "SD_ID", "AuditingState is null and A_IsAudited is null and SD_ID=" + id));
                // Passing the lead with AuditingState.已审 under the lower-case name i_supply turns
                // State into Pass and sets both view columns to 1.
                new Auditing().UpdatesAuditing(id, "i_supply", AuditingState.已审);
                Assert.Equal(AuditingState.Pass, supply.GetItem(id).State);
                Assert.Equal(1, DRALEVIA.Business.Utils.GetTotalRecotd("XYV_Supply", "SD_ID", "AuditingState=1 and A_IsAudited=1 and SD_ID=" + id));
            });
        }

        [Fact]
        public void EmptyTitleMissingCategoryAndRepeatedTitleAreRefused()
        {
            long user = NewUserId();
            var demand = new Demand();
            string title = Unique("dup");
            // Insert returns -2 for a blank title (a single space counts) or for SortID 0, and
            // leaves the out id at 0. It returns 1 when saved, and -1 when this user already has
            // the title, whatever the category.
            Assert.Equal(-2, demand.Insert(new DemandInfo { UserID = user, Title = " ", SortID = 1 }, out long none));
            Assert.Equal(-2, demand.Insert(new DemandInfo { UserID = user, Title = title, SortID = 0 }, out none));
            Assert.Equal(0, none);
            Assert.Equal(1, demand.Insert(new DemandInfo { UserID = user, Title = title, SortID = 1 }, out long id));
            Assert.Equal(-1, demand.Insert(new DemandInfo { UserID = user, Title = title, SortID = 2 }, out none));
            // A different user may reuse the same title.
            Assert.Equal(1, demand.Insert(new DemandInfo { UserID = NewUserId(), Title = title, SortID = 2 }, out none));

            DemandInfo saved = demand.GetItem(id);
            saved.Title = "";
            // Update applies the same title rule: it returns -2 and leaves the stored title
            // unchanged.
            Assert.Equal(-2, demand.Update(saved));
            Assert.Equal(title, demand.GetItem(id).Title);
            // Deletes takes a comma-separated id list. The test expects the non-numeric x to add
            // nothing, so one row is reported deleted.
            Assert.Equal(1, demand.Deletes(id + ",x"));
            Assert.Null(demand.GetItem(id));
        }

        [Fact]
        public void EachModuleReadsBackWhatItSavedWithItsCategoryName()
        {
            long user = NewUserId();
            var supply = new Supply();
            Assert.Equal(1, supply.Insert(NewSupply(user, Unique("s")), out long sid));
            SupplyInfo s = supply.GetItem(sid);
            // SortName is the category name joined in when the lead is read. With the categories
            // already in the test database, SortID 1 gives 机械设备 and 2 gives 电子元器件.
            Assert.Equal(new object[] { user, "机械设备", 12.5m, "台", 2, 100, 30 }, new object[] { s.UserID, s.SortName, s.Price, s.Unit, s.LeastNum, s.CountNum, s.UseFulDate });
            s.Price = 9; s.SortID = 2; s.CompanyProductTypeId = 7;
            Assert.Equal(1, supply.Update(s));
            s = supply.GetItem(sid);
            Assert.Equal(new object[] { 9m, "电子元器件", 7L }, new object[] { s.Price, s.SortName, s.CompanyProductTypeId });

            // Business and Model both define InviteBusinessmanInfo, so each is written with its
            // namespace.
            var invite = new DRALEVIA.Business.InviteBusinessmanInfo();
            var ibi = new DRALEVIA.Model.InviteBusinessmanInfo { UserID = user, Title = Unique("i"), SortID = 2, InfoType = 2, A_Area = "全国",
                QuondamProduct = "老品牌", Demand = "要求", Support = "支持", URL = "http://example.com/", EndTime = DateTime.Today.AddDays(9) };
            Assert.Equal(1, invite.Insert(ibi, out long iid));
            var i = invite.GetItem(iid);
            Assert.Equal(new object[] { "服装鞋帽", "全国", "老品牌", "要求", "支持", "http://example.com/", 2, DateTime.Today.AddDays(9) },
                new object[] { i.SortName, i.A_Area, i.QuondamProduct, i.Demand, i.Support, i.URL, i.InfoType, i.EndTime });
            // Passing false for this single id leaves no row with IBI_Pause=1.
            Assert.Equal(1, invite.UpdateEntityState(false, iid.ToString()));
            Assert.Equal(0, DRALEVIA.Business.Utils.GetTotalRecotd("XYV_InviteBusinessmanInfo", "IBI_ID", "IBI_Pause=1 and IBI_ID=" + iid));

            var service = new DRALEVIA.Business.ServiceInfo();
            Assert.Equal(1, service.Insert(new ServiecInfo { UserID = user, Title = Unique("v"), InfoContent = "服务内容", SortID = 1 }, out long vid));
            ServiecInfo v = service.GetItem(vid);
            Assert.Equal(new object[] { "物流服务", "服务内容" }, new object[] { v.SortName, v.InfoContent });
        }

        [Fact]
        public void RelatedProductsAndAboutInfoListOnlyAuditedLeads()
        {
            long user = NewUserId();
            var supply = new Supply();
            supply.Insert(NewSupply(user, Unique("a")), out long first);
            supply.Insert(NewSupply(user, Unique("b")), out long second);
            supply.Insert(NewSupply(user, Unique("c")), out long held);
            // The fourth lead is in category 2 and the third is set back to Wait. Related lists
            // must therefore leave both out, along with the lead itself.
            supply.Insert(NewSupply(user, Unique("d"), 2), out long other);
            new Auditing().UpdatesAuditing(held, "i_Supply", AuditingState.Wait);

            // second shares first's user and category and is passed, so it must be in the related
            // table.
            DataTable about = supply.GetAboutSellInfo(first, 50);
            Assert.Contains(about.Rows.Cast<DataRow>(), r => (long)r["SD_ID"] == second);
            Assert.DoesNotContain(about.Rows.Cast<DataRow>(), r => (long)r["SD_ID"] == first || (long)r["SD_ID"] == held || (long)r["SD_ID"] == other);

            string html = XYInfo.GetAboutInfo("offer", user, 10);
            Assert.Contains("infoid=" + second, html);
            Assert.DoesNotContain("infoid=" + held + "\"", html);
            // Refreshing succeeds for the owner and fails for user+1, who does not own the lead.
            Assert.Equal("刷新成功", XYInfo.RefreshInfo(DRALEVIA.Model.InfoType.SupplyInfo, "offer", user, first));
            Assert.Equal("刷新失败", XYInfo.RefreshInfo(DRALEVIA.Model.InfoType.Supply, "offer", user + 1, first));
        }

        [Fact]
        public void CategoryNamesAreUniqueUnderOneParentAndBrandTypesKeepTheirPath()
        {
            var types = new InviteBusinessType();
            string name = Unique("t");
            // Names are unique under one parent. A second row with no parent and the same name
            // returns -1, but the same name under the new row is accepted.
            Assert.Equal(1, types.Insert(new InviteBusinessTypeInfo { IT_Name = name, ModuleName = "investment" }));
            Assert.Equal(-1, types.Insert(new InviteBusinessTypeInfo { IT_Name = name, ModuleName = "investment" }));
            long parent = Convert.ToInt64(types.GetDataTable(" where IT_Name='" + name + "'", "").Rows[0]["IT_ID"]);
            Assert.Equal(1, types.Insert(new InviteBusinessTypeInfo { IT_Name = name, IT_ParentID = parent, ModuleName = "investment" }));
            Assert.Equal(name, types.GetInviteBusinessTypeName(parent));
            Assert.Equal(1, types.IsHaveSonType(parent.ToString()));

            var brandTypes = new BrandType();
            string child = Unique("b");
            // 家电 already exists with no parent, so inserting it again returns -1. The child goes
            // under id 1, which the FullName check shows to be 家电.
            Assert.Equal(-1, brandTypes.Insert(new BrandTypeInfo { Name = "家电" }));
            Assert.True(brandTypes.Insert(new BrandTypeInfo { Name = child, ParentID = 1 }) > 0);
            int childId = Convert.ToInt32(SqlHelper.ExecuteTable("select ID from XY_BrandType where Name='" + child + "'").Rows[0][0]);
            // The update sets no ParentID, yet FullID and FullName still hold the path through
            // parent 1, now ending in the new name.
            Assert.True(brandTypes.Update(new BrandTypeInfo { ID = childId, Name = child + "x" }) > 0);
            BrandTypeInfo saved = brandTypes.GetItem(childId);
            Assert.Equal(new[] { "1," + childId, "家电," + child + "x" }, new[] { saved.FullID, saved.FullName });
        }

        [Fact]
        public void ExhibitionAuditKeepsItsReasonAndAdvice()
        {
            string title = Unique("fair");
            SqlHelper.ExecuteNonQuery("insert into i_ShowInfo (U_ID, SHT_ID, SHI_Title, SHI_BeginTime, SHI_EndTime, SHI_InfoEndTime)" +
                " values (1, 1, '" + title + "', getdate(), getdate(), getdate())");
            long id = Convert.ToInt64(SqlHelper.ExecuteTable("select SHI_ID from i_ShowInfo where SHI_Title='" + title + "'").Rows[0][0]);
            var show = new Show();
            // AddIsAditing with false records a refusal together with its reason and advice. The
            // view row also carries the exhibition type name, which is 机械展 for SHT_ID 1.
            Assert.True(show.AddIsAditing(id, false, "资料不全", "请补充") > 0);
            DataRow row = show.GetDataTable(" where SHI_ID=" + id, "").Rows[0];
            Assert.Equal(new object[] { false, "资料不全", "请补充", "机械展" }, new[] { row["A_IsAudited"], row["A_Reason"], row["A_Advice"], row["SHT_Name"] });
            // SetIsAuditing takes the audit row's A_ID from the view and changes the same
            // exhibition to passed.
            Assert.True(show.SetIsAuditing(Convert.ToInt64(row["A_ID"]), id, true, "", "") > 0);
            Assert.Equal(title, show.GetItem(id).Infotitle);
            Assert.Equal(1, DRALEVIA.Business.Utils.GetTotalRecotd("XYV_ShowInfo", "SHI_ID", "A_IsAudited=1 and SHI_ID=" + id));
        }
    }
}
