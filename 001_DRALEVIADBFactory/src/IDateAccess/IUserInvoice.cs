/*
 * Data-access contract for user invoices, limited to inserting one.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// UserInvoice 数据访问接口
    /// </summary>
    public interface IUserInvoice
    {
        int Insert(UserInvoiceInfo info);
    }
}
