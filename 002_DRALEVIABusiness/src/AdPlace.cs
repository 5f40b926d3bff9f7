/*
 * Business wrapper for ad banners that hands deletion straight to the IAdPlace implementation
 * produced by DataAccess.
 */
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 广告位上的广告条
    /// </summary>
    public class AdPlace
    {
        /// <summary>
        /// Created once by the static initializer and shared by every instance.
        /// </summary>
        private static readonly IAdPlace dal = DataAccess.CreateAdPlace();

        /// <summary>
        /// 删除若干广告条（逗号分隔的编号），返回删除的条数
        /// </summary>
        public int Delete(string ids)
        {
            return dal.Delete(ids);
        }
    }
}
