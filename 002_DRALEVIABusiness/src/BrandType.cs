/*
 * Passes brand category operations straight to the data access layer with no added checks; the
 * data layer reports duplicate names as -1.
 */
using DRALEVIA.Model;
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 品牌类别（XY_BrandType）
    /// </summary>
    public class BrandType
    {
        private static readonly IBrandType dal = DataAccess.CreateBrandType();

        /// <summary>
        /// 添加类别：同一上级下已有同名类别时返回 -1
        /// </summary>
        public int Insert(BrandTypeInfo info)
        {
            return dal.Insert(info);
        }

        /// <summary>
        /// 修改类别名称（按 ID）
        /// </summary>
        public int Update(BrandTypeInfo info)
        {
            return dal.Update(info);
        }

        /// <summary>
        /// 取类别，没有时为 null
        /// </summary>
        public BrandTypeInfo GetItem(int id)
        {
            return dal.GetItem(id);
        }

        public int Delete(string ids)
        {
            return dal.Delete(ids);
        }

        /// <summary>
        /// 若干类别（逗号分隔）的下级类别数
        /// </summary>
        public int IsHaveSonType(string ids)
        {
            // Returns a count, not a bool, despite the name; any value above 0 means at least one
            // of the listed categories has children.
            return dal.IsHaveSonType(ids);
        }

        /// <summary>
        /// 属于若干类别（逗号分隔）的品牌数
        /// </summary>
        public int HasSubBrand(string ids)
        {
            // Counts the brands assigned to any of the listed categories; ids is passed unchanged
            // as a comma-separated string.
            return dal.HasSubBrand(ids);
        }
    }
}
