/*
 * Data-access contract for grade popedom: fetch per grade, GetModuleInfoNum per grade and module,
 * and GetPostInfoCount per module, user and day count.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// UserGradePopedom 数据访问接口
    /// </summary>
    public interface IUserGradePopedom
    {
        UserGradePopedomInfo GetItem(int gradeId);
        int GetModuleInfoNum(int gradeId, string moduleName);
        int GetPostInfoCount(string moduleName, long userId, int days);
    }
}
