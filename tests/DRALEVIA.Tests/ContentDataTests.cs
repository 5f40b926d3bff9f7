/*
 * Exercises the business-layer data classes directly against the database, one content kind per
 * test. Each test inserts a record named through Unique, changes it, reads it back and usually
 * deletes it again. Results are checked as affected-row counts: 1 for one row written, and -1 or a
 * value of zero or less where a duplicate is refused. Field definitions are the exception: they go
 * through the IField from DataAccess, and the content table they generate is written and read with
 * SqlHelper before it is dropped.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DRALEVIA.Business;
using DRALEVIA.Core.Data;
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;
using Xunit;
using static DRALEVIA.Tests.TestData;

namespace DRALEVIA.Tests
{
    /// <summary>Topics, fields, messages, refresh services, SEO settings and irregular news, stored in the database.</summary>
    public class ContentDataTests
    {

        [Fact]
        public void TopicIsInsertedReadUpdatedAndDeleted()
        {
            var topics = new Topic();
            var info = new TopicInfo { CName = Unique("专题"), EName = Unique("t"), TCID = 3, TemplatePath = "topic/a.htm", URL = "aspx", Flag = true };
            // Insert reports one affected row and returns the new key through id, which Update
            // needs in info.ID.
            Assert.Equal(1, topics.Insert(info, out int id));
            info.ID = id;
            info.CName += "改";
            info.Commend = true;
            Assert.Equal(1, topics.Update(info));
            // UpdateState sets the state flag separately from Update; the read below expects it
            // true together with Flag and Commend.
            topics.UpdateState(id, 1);

            TopicInfo read = topics.GetItem(id);
            Assert.Equal(info.CName, read.CName);
            Assert.Equal((short)3, read.TCID);
            Assert.True(read.Flag && read.Commend && read.State);
            // Delete takes the ids as text; afterwards GetItem returns null for the missing topic.
            Assert.Equal(1, topics.Delete(id.ToString()));
            Assert.Null(topics.GetItem(id));
        }

        [Fact]
        public void TopicClassNameIsStoredOnce()
        {
            var classes = new TopicClass();
            string name = Unique("类");
            Assert.Equal(1, classes.Insert(new TopicClassInfo { Name = name }));
            // A second class with the same name is refused with a result of zero or less, and the
            // query below still finds exactly one row.
            Assert.True(classes.Insert(new TopicClassInfo { Name = name }) <= 0);
            Assert.Single(classes.GetDataTable("where Name = '" + name + "'", "").Rows);
        }

        [Fact]
        public void TopicClassesAreListedInOrderAndRenamedOnlyToAFreeName()
        {
            var classes = new TopicClass();
            string prefix = Unique("类");
            classes.Insert(new TopicClassInfo { Name = prefix + "A" });
            classes.Insert(new TopicClassInfo { Name = prefix + "B" });
            // Sorting by Name descending puts the B class in row 0 and the A class in row 1, which
            // the delete at the end uses.
            DataTable dt = classes.GetDataTable("where Name like '" + prefix + "%'", "order by Name desc");
            Assert.Equal(prefix + "B", dt.Rows[0]["Name"]);
            short b = Convert.ToInt16(dt.Rows[0]["ID"]);

            // Renaming B to the name A already holds is refused; a name no class has, such as the
            // C name, is accepted and read back.
            Assert.True(classes.Update(new TopicClassInfo { ID = b, Name = prefix + "A" }) <= 0);
            Assert.Equal(1, classes.Update(new TopicClassInfo { ID = b, Name = prefix + "C" }));
            Assert.Equal(prefix + "C", classes.GetItem(b).Name);
            // Delete takes a comma-separated id list, here A's id and B's id, and returns 2, one
            // for each class.
            Assert.Equal(2, classes.Delete(dt.Rows[1]["ID"] + "," + b));
        }

        [Fact]
        public void SystemMessageReadBackHasStoredTypeAndText()
        {
            var messages = new SysMessage();
            string title = Unique("通知");
            // The second constructor argument comes back as SM_Type 2; the new SM_ID is then found
            // through the title.
            Assert.Equal(1, messages.Insert(new SysMessageInfo(0, 2, title, "内容 content")));
            int id = Convert.ToInt32(messages.GetDataTable("where SM_Title = '" + title + "'", "order by SM_ID").Rows[0]["SM_ID"]);

            SysMessageInfo read = messages.GetItem(id);
            Assert.Equal((short)2, read.SM_Type);
            Assert.Equal("内容 content", read.SM_Content);
            read.SM_Type = 5;
            Assert.Equal(1, messages.Update(read));
            Assert.Equal((short)5, messages.GetItem(id).SM_Type);
            Assert.Equal(1, messages.Delete(id.ToString()));
            // Unlike Topic, GetItem here still returns an object after the delete, and only its
            // SM_Title is null.
            Assert.Null(messages.GetItem(id).SM_Title);
        }

        [Fact]
        public void AnomulyNewsWithTheSameTitlesIsRefused()
        {
            var news = new AnomulyNews();
            // Title and link contain '|', '$' and '#' characters, and the read below must return
            // the title unchanged.
            var info = new AnomulyNewsInfo { AI_Title = Unique("a") + "|b$#f00", AI_Link = "/a.aspx$_self|/b.aspx$_blank", AI_IsCommend = true };
            Assert.Equal(1, news.Insert(info));
            // Inserting the same title again gives -1.
            Assert.Equal(-1, news.Insert(info));
            long id = Convert.ToInt64(news.GetDataTable("where AI_Title = '" + info.AI_Title + "'", "order by AI_ID").Rows[0]["AI_ID"]);
            // SetIsCommend clears the flag that was true at insert, as the read checks.
            news.SetIsCommend(id, false);

            AnomulyNewsInfo read = news.GetItem(id);
            Assert.Equal(info.AI_Title, read.AI_Title);
            Assert.False(read.AI_IsCommend);
            Assert.Equal(1, news.Delete(id.ToString()));
        }

        [Fact]
        public void SeoSettingsOfAModuleAreStoredOnceAndUpdated()
        {
            var seo = new SEOInfo();
            string module = Unique("m");
            // The record is built from positional values; the read below checks three of its match
            // flags.
            var info = new SEOInfoInfo(0, module, "列表", true, "描述", false, "kw", true, "详细", false, "dsp", true, "ikw", false);
            Assert.Equal(1, seo.Insert(info));
            // A second record for the same module gives -1; GetItem then finds the record by
            // module name, not by id.
            Assert.Equal(-1, seo.Insert(info));
            SEOInfoInfo read = seo.GetItem(module);
            Assert.True(read.SO_ListTitleIsMaching && read.SO_InfoDSPIsMaching && !read.SO_InfoKWIsMaching);
            read.SO_InfoKW = "新";
            Assert.Equal(1, seo.Update(read));
            Assert.Equal("新", seo.GetItem(module).SO_InfoKW);
        }

        [Fact]
        public void IndexSeoIsReadByModuleAndUpdated()
        {
            var seo = new IndexSEO();
            string module = Unique("-");
            // An unknown module reads as null until it is inserted.
            Assert.Null(seo.GetItem(module));
            Assert.Equal(1, seo.Insert(new IndexSEOInfo { ModuleName = module, IS_Title = "首页", IS_Robots = true, IS_Nav = "n" }));
            IndexSEOInfo read = seo.GetItem(module);
            Assert.True(read.IS_Robots);
            read.IS_Robots = false;
            read.IS_KW = "词";
            Assert.Equal(1, seo.Update(read));
            Assert.False(seo.GetItem(module).IS_Robots);
            Assert.Equal("词", seo.GetItem(module).IS_KW);
        }

        [Fact]
        public void RefreshServiceCountsOnlyUntilItEnds()
        {
            var sets = new UserRefurbishSet();
            // The cast to long comes before Math.Abs because Abs of int.MinValue throws as an int,
            // while as a long -2147483648 becomes 2147483648.
            long member = Math.Abs((long)Guid.NewGuid().GetHashCode());
            var info = new UserRefurbishSetInfo { U_ID = member, S_ID = 7, S_Type = "offer", S_Tnum = 5, S_Cnum = 2, S_Bdate = DateTime.Today.AddDays(-1), S_Edate = DateTime.Today.AddDays(10) };
            Assert.Equal(1, sets.Insert(info));
            // A begin date of yesterday and an end date in ten days put today inside the period,
            // so one service counts; once the end moves to yesterday, the count is 0.
            Assert.Equal(1, sets.GetUserRefursh(member, 7, "offer"));
            // Insert does not return R_ID, so it is read from the member's rows before Update.
            info.R_ID = Convert.ToInt32(sets.GetDataTable(member, 7, "offer").Rows[0]["R_ID"]);
            info.S_Edate = DateTime.Today.AddDays(-1);
            Assert.Equal(1, sets.Update(info));

            Assert.Equal(0, sets.GetUserRefursh(member, 7, "offer"));
            Assert.Equal(info.S_Edate, sets.GetItem(info.R_ID).S_Edate);
            Assert.Equal(1, sets.Delete(info.R_ID.ToString()));
        }

        // Business.Field waits for Core.XYRequest, so the field data class is reached through the factory.
        [Fact]
        public void FieldContentTableIsCreatedWrittenAndDropped()
        {
            IField fields = DataAccess.CreateField();
            string module = Unique("offer");
            Assert.Equal(1, fields.Insert(new FieldInfo { TypeId = 12, ModuleName = module, EName = "color", CName = "颜色", Type = "Text" }));
            Assert.Equal(1, fields.Insert(new FieldInfo { TypeId = 12, ModuleName = module, EName = "size", CName = "尺寸", Type = "Select", SelectValue = "S,M" }));
            Assert.True(fields.IsExsitsFieldName(12, module, "size"));
            Assert.Equal(2, fields.GetDataTable(12, module).Rows.Count);
            string table = fields.GetFieldTableName(12, module);
            // The content table name joins a prefix, the module name and the type id: for example,
            // module "offerX" with type 12 gives "b_FieldContentofferX12".
            Assert.Equal("b_FieldContent" + module + "12", table);

            // The two field definitions became the color and size columns of that table, so a
            // plain insert naming them succeeds.
            Assert.Equal(1, SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into " + table + " (color, size) values (@c, @s)",
                new SqlParameter("@c", "红"), new SqlParameter("@s", "M")));
            Assert.Equal("红", SqlHelper.ExecuteTable("select color from " + table).Rows[0]["color"]);
            // Delete removes both definitions (2) and the table itself: the name lookup then
            // returns an empty string, and a select on the old name throws SqlException.
            Assert.Equal(2, fields.Delete(12, module));
            Assert.Equal("", fields.GetFieldTableName(12, module));
            Assert.Throws<SqlException>(() => SqlHelper.ExecuteTable("select * from " + table));
        }
    }
}
