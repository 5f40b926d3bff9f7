/*
 * Reads module categories through one shared data-access object: the path of a single category,
 * and all of a module's categories. Both lookups resolve the module through Module.Instance and,
 * when it has a non-empty PEName, query that name instead, so a submodule uses its parent's
 * categories. An unknown module name is queried as given. UpdateInfoCount passes straight through.
 */
using System.Data;
using DRALEVIA.Configuration;
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 各模块的信息类别
    /// </summary>
    public class XYClass
    {
        private static readonly IXYClass dal = DataAccess.CreateXYClass();

        /// <summary>
        /// 模块中的类别及其各级上级（列 ID、Name），从顶级到本级；下级模块用其上级模块的类别
        /// </summary>
        public static DataTable GetClassPath(string moduleName, long typeId)
        {
            ModuleInfo module = Module.Instance.GetItem(moduleName);
            // For example, if the module has PEName "offer", the path is read from the "offer"
            // categories. A module with an empty PEName, or no module at all, uses moduleName
            // itself.
            return dal.GetClassPath(module != null && module.PEName != "" ? module.PEName : moduleName, typeId);
        }

        /// <summary>
        /// 重新统计类别下的信息数（公司类别：其企业会员数）
        /// </summary>
        public static void UpdateInfoCount(DRALEVIA.Model.SortType sortType, long typeId)
        {
            dal.UpdateInfoCount(sortType, typeId);
        }

        /// <summary>
        /// 模块的全部类别（列 ID、Name、ParentID），供发布信息时选择；下级模块用其上级模块的类别
        /// </summary>
        public static DataTable GetClasses(string moduleName)
        {
            ModuleInfo module = Module.Instance.GetItem(moduleName);
            return dal.GetClasses(module != null && module.PEName != "" ? module.PEName : moduleName);
        }
    }
}
