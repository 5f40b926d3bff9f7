/*
 * One link row; UserID ties it to the shop's owner, and every string starts empty.
 */
namespace DRALEVIA.Model
{
    /// <summary>
    /// 会员商铺的友情链接（XY_UserFirendLink）
    /// </summary>
    public class UserFirendLinkinfo
    {
        public int LinkId { get; set; }
        public long UserID { get; set; }
        public string SiteName { get; set; } = "";
        public string Url { get; set; } = "";
        public string LogoUrl { get; set; } = "";
    }
}
