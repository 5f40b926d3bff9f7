/*
 * Exercises the two SQL paging helpers against a throwaway table. The constructor creates and
 * fills the table and Dispose drops it. xUnit builds a new instance for each test, so every test
 * works on its own table. Each test compares the ID sequence of a returned page, taken by Ids,
 * with the order worked out from the fixed data.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using DRALEVIA.Core;
using DRALEVIA.Core.Data;
using DRALEVIA.Model;
using Xunit;
using BusinessUtils = DRALEVIA.Business.Utils;

namespace DRALEVIA.Tests
{
    /// <summary>
    /// The paging and counting helpers the list pages rest on: Core.Function (where/order with their keywords)
    /// and Business.Utils (without them). Each test fills its own table: rows 1..10, Grp 1 for odd ids,
    /// Score = id*7 mod 10, so the odd rows ordered by Score are 3, 9, 5, 1, 7.
    /// </summary>
    public class PagingTests : IDisposable
    {
        /// <summary>
        /// Ten hex characters of a new Guid make the table name distinct for each instance.
        /// </summary>
        readonly string table = "T_Paging" + Guid.NewGuid().ToString("N").Substring(0, 10);

        public PagingTests()
        {
            SqlHelper.ExecuteNonQuery("create table " + table + " (ID int not null primary key, Name nvarchar(50) not null, Grp int not null, Score int not null)");
            // i*7 mod 10 gives 7,4,1,8,5,2,9,6,3,0 for ids 1 to 10. These are all distinct, so
            // orderings by Score have no ties.
            for (int i = 1; i <= 10; i++)
                SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into " + table + " (ID, Name, Grp, Score) values (@id, @name, @grp, @score)",
                    new SqlParameter("@id", i), new SqlParameter("@name", "行" + i), new SqlParameter("@grp", i % 2), new SqlParameter("@score", i * 7 % 10));
        }

        public void Dispose()
        {
            SqlHelper.ExecuteNonQuery("drop table " + table);
        }

        static int[] Ids(DataTable dt) => dt.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["ID"])).ToArray();

        [Fact]
        public void FunctionGetPagesReturnsFirstMiddleAndLastPageUnderWhereAndOrder()
        {
            // The arguments are page size, page index, where and order clauses with their
            // keywords, table, selected columns and key column, and padding spaces are accepted.
            // With 2 per page the five odd rows give the pages [3,9], [5,1] and a short last page
            // [7].
            Func<int, DataTable> page = i => Function.GetPages(2, i, " where Grp=1 ", " order by Score ", " " + table + " ", "ID,Name", " ID ");
            Assert.Equal(new[] { 3, 9 }, Ids(page(1)));
            Assert.Equal(new[] { 5, 1 }, Ids(page(2)));
            Assert.Equal(new[] { 7 }, Ids(page(3)));
            // Name comes back because it is in the column list. Page 2 starts with id 5.
            Assert.Equal("行5", page(2).Rows[0]["Name"]);
        }

        [Fact]
        public void FunctionGetPagesWithoutOrderPagesByKeyDescending()
        {
            // With empty where and order, rows come by ID descending. Pages of 3 are [10,9,8],
            // [7,6,5], [4,3,2] and [1].
            Assert.Equal(new[] { 10, 9, 8 }, Ids(Function.GetPages(3, 1, "", "", table, "ID", "ID")));
            Assert.Equal(new[] { 1 }, Ids(Function.GetPages(3, 4, "", "", table, "ID", "ID")));
        }

        [Fact]
        public void FunctionGetRowsCountsWithAndWithoutWhere()
        {
            // GetRows needs the where keyword in its argument, and an empty string counts every
            // row.
            Assert.Equal(5, Function.GetRows(table, "ID", " where Grp=1"));
            Assert.Equal(10, Function.GetRows(table, "ID", ""));
        }

        [Fact]
        public void UtilsGetPaginationDataByOrderBodyReturnsPagesAndTotal()
        {
            int total;
            // Here where and order go in without keywords. "Score desc" orders the odd rows
            // 7,1,5,9,3, and total is the full match count, 5, on every page.
            Assert.Equal(new[] { 7, 1 }, Ids(BusinessUtils.GetPaginationData(table, "ID", "ID,Name", "Score desc", "Grp=1", 2, 1, out total)));
            Assert.Equal(5, total);
            Assert.Equal(new[] { 5, 9 }, Ids(BusinessUtils.GetPaginationData(table, "ID", "ID,Name", "Score desc", "Grp=1", 2, 2, out total)));
            Assert.Equal(new[] { 3 }, Ids(BusinessUtils.GetPaginationData(table, "ID", "ID,Name", "Score desc", "Grp=1", 2, 3, out total)));
        }

        [Fact]
        public void UtilsGetPaginationDataByOrderTypeReturnsPagesInThatDirection()
        {
            // desc, Desc and DESC all give the same descending pages, while ASC starts with 3,9.
            Assert.Equal(new[] { 7, 1 }, Ids(BusinessUtils.GetPaginationData(table, "ID,Name", "Score", OrderType.desc, "Grp=1", 2, 1)));
            Assert.Equal(new[] { 5, 9 }, Ids(BusinessUtils.GetPaginationData(table, "ID,Name", "Score", OrderType.Desc, "Grp=1", 2, 2)));
            Assert.Equal(new[] { 3 }, Ids(BusinessUtils.GetPaginationData(table, "ID,Name", "Score", OrderType.DESC, "Grp=1", 2, 3)));
            Assert.Equal(new[] { 3, 9 }, Ids(BusinessUtils.GetPaginationData(table, "ID,Name", "Score", OrderType.ASC, "Grp=1", 2, 1)));
        }

        [Fact]
        public void UtilsGetTotalRecotdCountsWithAndWithoutWhere()
        {
            // Unlike Function.GetRows, the where text here has no keyword.
            Assert.Equal(5, BusinessUtils.GetTotalRecotd(table, "ID", " Grp=1"));
            Assert.Equal(10, BusinessUtils.GetTotalRecotd(table, "ID", ""));
        }
    }
}
