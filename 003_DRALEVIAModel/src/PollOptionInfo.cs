/*
 * One option row; PollId ties it to its poll, and Total starts at 0.
 */
namespace DRALEVIA.Model
{
    /// <summary>
    /// 投票选项（XY_PollOption）与其得票数
    /// </summary>
    public class PollOptionInfo
    {
        public int OptionId { get; set; }
        public int PollId { get; set; }
        public string Option { get; set; } = "";
        public int Total { get; set; }
    }
}
