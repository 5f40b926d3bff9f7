/*
 * Keeps keyword search counts per module in b_SearchKey: one method reads the most searched
 * keywords, the other records a search through XYP_UpdateNumberOfSearches.
 */
using System.Data;
using System.Data.SqlClient;
using DRALEVIA.Core.Data;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 搜索关键字数据访问类（b_SearchKey）
    /// </summary>
    public class SearchKey : ISearchKey
    {
        public DataTable GetTopDataTable(string module)
        {
            // Filters by SK_Sort, which holds the module name passed in, and returns at most 10
            // rows, highest SK_Number first.
            return SqlHelper.ExecuteTable(CommandType.Text,
                "select top 10 SK_Name, SK_Sort from b_SearchKey where SK_Sort=@SK_Sort order by SK_Number desc",
                new SqlParameter("@SK_Sort", module));
        }

        public void UpdateNumberOfSearches(string keyword, string module)
        {
            SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_UpdateNumberOfSearches",
                new SqlParameter("@SK_Name", keyword), new SqlParameter("@SK_Sort", module));
        }
    }
}
