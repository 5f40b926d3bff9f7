/*
 * Holds one company category, where UT_PID points to the parent category's UT_ID.
 */
namespace DRALEVIA.Model
{
    /// <summary>
    /// 公司类别（u_UserType），UT_PID 为上级类别
    /// </summary>
    public class UserTypeInfo
    {
        public long UT_ID { get; set; }
        public string UT_Type { get; set; } = "";
        public long UT_PID { get; set; }
    }
}
