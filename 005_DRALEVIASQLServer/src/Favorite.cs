/*
 * Deletes favorites from u_Favorite by a list of Fa_ID values passed through MemberRows.IdList.
 */
using DRALEVIA.IDateAccess;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 收藏数据访问类（u_Favorite）
    /// </summary>
    public class Favorite : IFavorite
    {
        public int Delete(string ids)
        {
            return MemberRows.Delete("u_Favorite", "where Fa_ID in (" + MemberRows.IdList(ids) + ")");
        }
    }
}
