/*
 * Data-access contract for user product types: insert, update, fetch by int id, delete by ids and
 * UpdateInfoCount for one user.
 */
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// UserProductType 数据访问接口
    /// </summary>
    public interface IUserProductType
    {
        int Insert(UserProductTypeInfo info);
        int Update(UserProductTypeInfo info);
        UserProductTypeInfo GetItem(int id);
        int Delete(string ids);
        void UpdateInfoCount(long userId);
    }
}
