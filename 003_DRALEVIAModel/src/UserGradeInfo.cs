/*
 * One grade row: id, name and the names of its two icons, each empty by default.
 */
namespace DRALEVIA.Model
{
    /// <summary>
    /// 会员等级（u_UserGrade）
    /// </summary>
    public class UserGradeInfo
    {
        public int UG_ID { get; set; }
        public string UG_Name { get; set; } = "";
        public string UG_SmallIconName { get; set; } = "";
        public string UG_BigIconName { get; set; } = "";
    }
}
