/*
 * Data-access contract for XYClass: class path and class list per module name, and UpdateInfoCount
 * by SortType and type id.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// XYClass 数据访问接口
    /// </summary>
    public interface IXYClass
    {
        DataTable GetClassPath(string moduleName, long typeId);
        void UpdateInfoCount(SortType sortType, long typeId);
        DataTable GetClasses(string moduleName);
    }
}
