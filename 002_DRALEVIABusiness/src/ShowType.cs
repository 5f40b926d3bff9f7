/*
 * Wraps data access for the exhibition category tree. Every method forwards to one shared
 * data-access object. Only the name lookup adds its own logic, turning a missing category into an
 * empty string.
 */
using System.Data;
using DRALEVIA.Model;
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 展会类别（i_ShowType）：树形，SHT_ParentID 为 0 的是顶级类别
    /// </summary>
    public class ShowType
    {
        /// <summary>
        /// Created once on first use of the class and shared by all instances.
        /// </summary>
        private static readonly IShowType dal = DataAccess.CreateShowType();

        /// <summary>
        /// 添加类别：同一模块同一上级下已有同名类别时返回 -1
        /// </summary>
        public int Insert(ShowTypeInfo info)
        {
            return dal.Insert(info);
        }

        /// <summary>
        /// 修改类别（按 SHT_ID）
        /// </summary>
        public int Update(ShowTypeInfo info)
        {
            return dal.Update(info);
        }

        /// <summary>
        /// 取类别，没有时为 null
        /// </summary>
        public ShowTypeInfo GetItem(long id)
        {
            return dal.GetItem(id);
        }

        /// <summary>
        /// 类别名称，没有时为空串
        /// </summary>
        public string GetShowTypeName(long id)
        {
            ShowTypeInfo info = dal.GetItem(id);
            return info == null ? "" : info.SHT_Name;
        }

        /// <summary>
        /// Deletes the listed categories without checking for child categories here; IsHaveSonType
        /// gives the child count, which a caller can test first.
        /// </summary>
        public int Delete(string ids)
        {
            return dal.Delete(ids);
        }

        /// <summary>
        /// 若干类别（逗号分隔）的下级类别数
        /// </summary>
        public int IsHaveSonType(string ids)
        {
            return dal.IsHaveSonType(ids);
        }

        /// <summary>
        /// 满足条件的类别；where、order 含关键字（如 " where SHT_ID=1"）
        /// </summary>
        public DataTable GetDataTable(string where, string order)
        {
            return dal.GetDataTable(where, order);
        }
    }
}
