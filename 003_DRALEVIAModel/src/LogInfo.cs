/*
 * One log entry as plain properties; strings start empty and UM_ID starts at 0 until the caller
 * sets it.
 */
namespace DRALEVIA.Model
{
    /// <summary>
    /// 后台操作日志（b_log）
    /// </summary>
    public class LogInfo
    {
        public string L_Title { get; set; } = "";
        /// <summary>操作的功能</summary>
        public string L_MF { get; set; } = "";
        public string L_Content { get; set; } = "";
        /// <summary>管理员编号</summary>
        public int UM_ID { get; set; }
    }
}
