/*
 * Holds one audit record. The nullable flag carries three states, so callers must check for null
 * before using it as a bool.
 */
namespace DRALEVIA.Model
{
    /// <summary>
    /// 审核记录（pl_Auditing）：DescTabName + DescTabID 指向被审核的行。
    /// A_IsAudited：true 通过，false 未通过，null 等待审核。
    /// </summary>
    public class AuditingInfo
    {
        public long A_ID { get; set; }
        public string DescTabName { get; set; } = "";
        public long DescTabID { get; set; }
        public bool? A_IsAudited { get; set; }
        public string A_Reason { get; set; } = "";
        public string A_Advice { get; set; } = "";
    }
}
