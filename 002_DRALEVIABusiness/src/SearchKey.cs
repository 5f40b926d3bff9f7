using System.Data;
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 搜索关键字及其搜索次数
    /// </summary>
    public class SearchKey
    {
        private static readonly ISearchKey dal = DataAccess.CreateSearchKey();

        /// <summary>
        /// 模块 module 中搜索次数最多的关键字（SK_Name、SK_Sort）
        /// </summary>
        public DataTable GetTopDataTable(string module)
        {
            return dal.GetTopDataTable(module);
        }

        /// <summary>
        /// 模块 module 的关键字 keyword 的搜索次数加一（没有时记下）；keyword 为空时不记
        /// </summary>
        public static void UpdateNumberOfSearches(string keyword, string module)
        {
            if (!string.IsNullOrEmpty(keyword))
                dal.UpdateNumberOfSearches(keyword, module);
        }
    }
}
