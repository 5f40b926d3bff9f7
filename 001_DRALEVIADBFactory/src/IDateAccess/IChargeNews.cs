/*
 * Data-access contract that ChargeNews uses to read a news item's charge settings, check a
 * member's payment and record a payment.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// ChargeNews 数据访问接口
    /// </summary>
    public interface IChargeNews
    {
        bool GetCharge(long newsId, out short visitPopedom, out int consumeWebMoney, out int consumeMoney);
        bool IsPaid(long userId, long newsId);
        int Pay(long userId, long newsId);
    }
}
