/*
 * Data-access contract for polls, fetched either by int id or by label name.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// Poll 数据访问接口
    /// </summary>
    public interface IPoll
    {
        PollInfo GetItem(int id);
        PollInfo GetItem(string labelName);
    }
}
