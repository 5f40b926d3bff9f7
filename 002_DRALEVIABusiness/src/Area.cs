/*
 * Wraps the area data access object for pages: it looks up one area, and it gives the
 * comma-separated ids of an area together with all its subareas.
 */
using DRALEVIA.Model;
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 地区
    /// </summary>
    public class Area
    {
        private static readonly IArea dal = DataAccess.CreateArea();

        /// <summary>
        /// 取地区；不存在时是各项为空的 AreaInfo，页面可直接读其名称
        /// </summary>
        public AreaInfo GetItem(int id)
        {
            // The empty AreaInfo fallback means callers such as CheckUser can read FullNameAll
            // without a null check.
            return dal.GetItem(id) ?? new AreaInfo();
        }

        /// <summary>
        /// 地区及其所有下级地区的编号，逗号分隔；地区不存在时为空串
        /// </summary>
        public string GetSubIds(int id)
        {
            return dal.GetSubIds(id);
        }
    }
}
