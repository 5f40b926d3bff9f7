/*
 * Data-access contract for user grade relations, fetched by user id.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// UserGradeRelation 数据访问接口
    /// </summary>
    public interface IUserGradeRelation
    {
        UserGradeRelationInfo GetItem(long userId);
    }
}
