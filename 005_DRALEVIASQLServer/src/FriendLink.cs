using DRALEVIA.IDateAccess;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 会员友情链接数据访问类（XY_UserFirendLink）
    /// </summary>
    public class FriendLink : IFriendLink
    {
        public int Delete(string ids)
        {
            return MemberRows.Delete("XY_UserFirendLink", "where LinkId in (" + MemberRows.IdList(ids) + ")");
        }
    }
}
