/*
 * Deletes a member's saved favorites by passing the comma-separated Fa_ID list straight to the
 * data access layer.
 */
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 会员收藏的信息（u_Favorite；列表读视图 XYV_SupplyFavorite、XYV_FavoriteAllBusinesslist、XYV_FavoriteOtherList）
    /// </summary>
    public class Favorite
    {
        private static readonly IFavorite dal = DataAccess.CreateFavorite();

        /// <summary>
        /// 删除若干条收藏（逗号分隔的 Fa_ID），返回删除的条数
        /// </summary>
        public int Delete(string ids)
        {
            return dal.Delete(ids);
        }
    }
}
