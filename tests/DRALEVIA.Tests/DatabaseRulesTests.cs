using System;
using DRALEVIA.Business;
using DRALEVIA.Model;
using Xunit;

namespace DRALEVIA.Tests
{
    /// <summary>Rules of SQL Server's default setup that the data classes rest on.</summary>
    public class DatabaseRulesTests
    {
        // SQL Server compares text without case by default, so a name differing only in case is the same name.
        [Fact]
        public void TopicClassNameDifferingOnlyInCaseIsTheSameName()
        {
            var classes = new TopicClass();
            string name = "Cls" + Guid.NewGuid().ToString("N").Substring(0, 10);
            Assert.Equal(1, classes.Insert(new TopicClassInfo { Name = name.ToLowerInvariant() }));
            Assert.True(classes.Insert(new TopicClassInfo { Name = name.ToUpperInvariant() }) <= 0);
            var rows = classes.GetDataTable("where Name = '" + name + "'", "").Rows;
            Assert.Single(rows);
            Assert.Equal(name.ToLowerInvariant(), rows[0]["Name"]);
        }
    }
}
