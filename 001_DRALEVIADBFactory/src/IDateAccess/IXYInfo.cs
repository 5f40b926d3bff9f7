/*
 * Data-access contract behind XYInfo, keyed by module name: a member's latest items, refreshing
 * one item, and reading a click count with an optional increment.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// XYInfo 数据访问接口
    /// </summary>
    public interface IXYInfo
    {
        DataTable GetUserInfo(string moduleName, long userId, int num);
        int RefreshInfo(string moduleName, long userId, long infoId);
        int GetClickNum(string moduleName, long userId, long infoId, bool add);
    }
}
