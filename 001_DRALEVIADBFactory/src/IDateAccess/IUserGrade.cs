/*
 * Data-access contract for user grades, exposing only a fetch by grade id.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// UserGrade 数据访问接口
    /// </summary>
    public interface IUserGrade
    {
        UserGradeInfo GetItem(int gradeId);
    }
}
