using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 会员商铺的公司产品分类（供应信息以 companyproducttypeid 归入）
    /// </summary>
    public class UserProductType
    {
        private static readonly IUserProductType dal = DataAccess.CreateUserProductType();

        /// <summary>
        /// 添加分类：会员已有同名分类时返回 -1，否则返回添加的条数
        /// </summary>
        public int Insert(UserProductTypeInfo info)
        {
            return dal.Insert(info);
        }

        /// <summary>
        /// 修改分类名（按 ID，只改 UserId 本人的）：会员已有另一同名分类时返回 -1，否则返回修改的条数
        /// </summary>
        public int Update(UserProductTypeInfo info)
        {
            return dal.Update(info);
        }

        /// <summary>
        /// 取分类；不存在时是各项为空的 UserProductTypeInfo
        /// </summary>
        public UserProductTypeInfo GetItem(int id)
        {
            return dal.GetItem(id) ?? new UserProductTypeInfo();
        }

        /// <summary>
        /// 删除若干分类（逗号分隔的编号）：其中有分类下还有信息时不删，返回 -1；否则返回删除的条数
        /// </summary>
        public int Delete(string ids)
        {
            return dal.Delete(ids);
        }

        /// <summary>
        /// 重新统计会员各分类下的信息数
        /// </summary>
        public void UpdateCompanyProductTypeInfoCount(long userId)
        {
            dal.UpdateInfoCount(userId);
        }
    }
}
