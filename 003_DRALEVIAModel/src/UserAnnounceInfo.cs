/*
 * One announcement row holding the owner's id and the text, which is empty by default.
 */
namespace DRALEVIA.Model
{
    /// <summary>
    /// 会员商铺的公告（u_UserAnnounce），每个会员一条
    /// </summary>
    public class UserAnnounceInfo
    {
        public long UserID { get; set; }
        public string Centent { get; set; } = "";
    }
}
