/*
 * Data-access contract through which OrderForm saves an online order.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// OrderForm 数据访问接口
    /// </summary>
    public interface IOrderForm
    {
        int Insert(OrderFormInfo info);
    }
}
