/*
 * Data-access contract for individual records keyed by user id: insert, update and fetch for one
 * user.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// Individual 数据访问接口
    /// </summary>
    public interface IIndividual
    {
        int Insert(IndividualInfo info);
        int Update(IndividualInfo info);
        IndividualInfo GetItem(long userId);
    }
}
