/*
 * Wraps data access for the machining category tree. Every method forwards to one shared
 * data-access object. Only the name lookup adds logic of its own, turning a missing category into
 * an empty string.
 */
using System.Data;
using DRALEVIA.Model;
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 加工类别（i_MachiningType）：树形，MT_ParentID 为 0 的是顶级类别
    /// </summary>
    public class MachiningType
    {
        /// <summary>
        /// Created once when the class is first used and shared by all instances, so every instance
        /// reads and writes through the same object.
        /// </summary>
        private static readonly IMachiningType dal = DataAccess.CreateMachiningType();

        /// <summary>
        /// 添加类别：同一模块同一上级下已有同名类别时返回 -1
        /// </summary>
        public int Insert(MachiningTypeInfo info)
        {
            return dal.Insert(info);
        }

        /// <summary>
        /// 修改类别（按 MT_ID）
        /// </summary>
        public int Update(MachiningTypeInfo info)
        {
            return dal.Update(info);
        }

        /// <summary>
        /// 取类别，没有时为 null
        /// </summary>
        public MachiningTypeInfo GetItem(long id)
        {
            return dal.GetItem(id);
        }

        /// <summary>
        /// 类别名称，没有时为空串
        /// </summary>
        public string GetMachiningTypeName(long id)
        {
            MachiningTypeInfo info = dal.GetItem(id);
            return info == null ? "" : info.MT_Name;
        }

        /// <summary>
        /// Removes the listed categories without checking for child categories here; IsHaveSonType
        /// returns the child count, which a caller can test first.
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
        /// 满足条件的类别；where、order 含关键字（如 " where MT_ID=1"）
        /// </summary>
        public DataTable GetDataTable(string where, string order)
        {
            return dal.GetDataTable(where, order);
        }
    }
}
