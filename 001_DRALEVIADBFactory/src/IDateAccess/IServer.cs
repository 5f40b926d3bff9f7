/*
 * Data-access contract for servers: the current server id and a fetch by int id.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// Server 数据访问接口
    /// </summary>
    public interface IServer
    {
        int GetCurrentServerID();
        ServerInfo GetItem(int id);
    }
}
