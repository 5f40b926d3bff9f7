/*
 * One poll row; IsMultiple starts false, so a new poll renders as single choice.
 */
namespace DRALEVIA.Model
{
    /// <summary>
    /// 投票（XY_Poll）：模板中以标签名调用
    /// </summary>
    public class PollInfo
    {
        public int PollId { get; set; }
        public string Title { get; set; } = "";
        public string LabelName { get; set; } = "";
        /// <summary>可多选（复选框），否则单选</summary>
        public bool IsMultiple { get; set; }
    }
}
