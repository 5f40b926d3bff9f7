/*
 * Data-access contract for user announcements: one combined InsertAndUpdate, and GetContent
 * returning a string per user.
 */
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// UserAnnounce 数据访问接口
    /// </summary>
    public interface IUserAnnounce
    {
        int InsertAndUpdate(UserAnnounceInfo info);
        string GetContent(long userId);
    }
}
