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
    }
}
