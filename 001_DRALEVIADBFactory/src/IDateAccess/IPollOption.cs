/*
 * Data-access contract for poll options: list the options of one poll, and Poll for a single
 * option id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// PollOption 数据访问接口
    /// </summary>
    public interface IPollOption
    {
        List<PollOptionInfo> GetItems(int pollId);
        int Poll(int optionId);
    }
}
