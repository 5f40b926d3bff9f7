/*
 * Data-access contract for UserInputMoney records, limited to inserting one.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// UserInputMoney 数据访问接口
    /// </summary>
    public interface IUserInputMoney
    {
        int Insert(UserInputMoneyInfo info);
    }
}
