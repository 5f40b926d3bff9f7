/*
 * Thin pass-through for the back-office operation log: each method hands its argument straight to
 * the data-access object created once by the static field, with no checks of its own.
 */
using DRALEVIA.Model;
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 后台操作日志
    /// </summary>
    public class Log
    {
        private static readonly ILog dal = DataAccess.CreateLog();

        public int Insert(LogInfo info)
        {
            return dal.Insert(info);
        }

        /// <summary>
        /// 删除逗号分隔的日志编号，返回删除的条数
        /// </summary>
        public int Delete(string ids)
        {
            return dal.Delete(ids);
        }

        public int DeleteAll()
        {
            return dal.DeleteAll();
        }
    }
}
