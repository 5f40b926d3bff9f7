/*
 * Data-access contract for UserRefurbishSet records: insert, update, delete by ids, fetch by id,
 * and GetUserRefursh and GetDataTable, which both select by U_ID, S_ID and a type string.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// UserRefurbishSet 数据访问接口
    /// </summary>
    public interface IUserRefurbishSet
    {
        int Insert(UserRefurbishSetInfo ers);
        int Update(UserRefurbishSetInfo ers);
        int GetUserRefursh(long U_ID, long S_ID, string type);
        DataTable GetDataTable(long U_ID, long S_ID, string Type);
        int Delete(string R_IDS);
        UserRefurbishSetInfo GetItem(long R_ID);
    }
}
