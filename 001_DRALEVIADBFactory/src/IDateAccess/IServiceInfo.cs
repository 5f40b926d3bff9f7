/*
 * Data-access contract for service records (ServiecInfo): insert with an out id, update, fetch and
 * bulk Deletes by ids.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// ServiceInfo 数据访问接口
    /// </summary>
    public interface IServiceInfo
    {
        int Insert(ServiecInfo info, out long id);
        int Update(ServiecInfo info);
        ServiecInfo GetItem(long id);
        int Deletes(string ids);
    }
}
