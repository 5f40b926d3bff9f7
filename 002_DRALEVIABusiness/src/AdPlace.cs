/*
 * Business wrapper for ad strips that passes each call straight to the IAdPlace implementation
 * supplied by DataAccess, adding no checks of its own.
 */
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 广告位上的广告条
    /// </summary>
    public class AdPlace
    {
        /// <summary>
        /// Created once and shared by all instances, so the methods keep no per-instance state.
        /// </summary>
        private static readonly IAdPlace dal = DataAccess.CreateAdPlace();

        /// <summary>
        /// 删除若干广告条（逗号分隔的编号），返回删除的条数
        /// </summary>
        public int Delete(string ids)
        {
            return dal.Delete(ids);
        }

        /// <summary>
        /// 添加广告条
        /// </summary>
        public int Insert(AdPlaceInfo info)
        {
            return dal.Insert(info);
        }
    }
}
