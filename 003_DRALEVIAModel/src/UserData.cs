/*
 * One row per member: Uid and the comma-ended list text, which is empty by default.
 */
namespace DRALEVIA.Model
{
    /// <summary>
    /// 会员已查看过联系方式的公司（u_UserData），Companyids 以逗号结尾
    /// </summary>
    public class UserData
    {
        public long Uid { get; set; }
        public string Companyids { get; set; } = "";
    }
}
