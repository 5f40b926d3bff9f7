/*
 * Data-access contract through which NewsDiscuss stores a member's comment on a news item.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// NewsDiscuss 数据访问接口
    /// </summary>
    public interface INewsDiscuss
    {
        int Insert(long newsId, long userId, string content);
    }
}
