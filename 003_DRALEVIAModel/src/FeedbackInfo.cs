/*
 * Carries one feedback message as plain properties; every string starts empty rather than null,
 * and Type starts at 0.
 */
namespace DRALEVIA.Model
{
    /// <summary>
    /// 访客的反馈留言（b_Feedback）
    /// </summary>
    public class FeedbackInfo
    {
        public string Title { get; set; } = "";
        /// <summary>反馈类型</summary>
        public int Type { get; set; }
        /// <summary>内容（原名如此）</summary>
        public string Centent { get; set; } = "";
        public string Name { get; set; } = "";
        /// <summary>
        /// Stored exactly as typed; nothing here checks the format of this value or of the other
        /// contact fields.
        /// </summary>
        public string Email { get; set; } = "";
        public string Telephone { get; set; } = "";
        /// <summary>添加时间</summary>
        public string Addtime { get; set; } = "";
    }
}
