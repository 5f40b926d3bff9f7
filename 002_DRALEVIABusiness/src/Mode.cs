/*
 * Reads the list of business modes through a shared data-access object and returns it unchanged as
 * a table.
 */
using System.Data;
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 经营模式
    /// </summary>
    public class Mode
    {
        private static readonly IMode dal = DataAccess.CreateMode();

        /// <summary>
        /// 全部经营模式（Mode_ID、Mode_Name）
        /// </summary>
        public DataTable GetDataTable()
        {
            return dal.GetDataTable();
        }
    }
}
