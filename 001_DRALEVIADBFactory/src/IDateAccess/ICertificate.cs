/*
 * Data-access contract for certificates: insert with the new id as an out value, update, fetch by
 * id, bulk Deletes and table reads by where and order strings.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// Certificate 数据访问接口
    /// </summary>
    public interface ICertificate
    {
        int Insert(CertificateInfo info, out long id);
        int Update(CertificateInfo info);
        CertificateInfo GetItem(long id);
        int Deletes(string ids);
        DataTable GetDataTable(string where, string order);
    }
}
