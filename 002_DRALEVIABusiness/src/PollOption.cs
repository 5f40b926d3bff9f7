/*
 * Reads a poll's options and counts votes, filtering out non-positive ids before the shared
 * data-access object is reached.
 */
using System.Collections.Generic;
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 投票选项
    /// </summary>
    public class PollOption
    {
        private static readonly IPollOption dal = DataAccess.CreatePollOption();

        /// <summary>
        /// 投票的全部选项，按编号排列
        /// </summary>
        public List<PollOptionInfo> GetItems(int pollId)
        {
            // A fresh empty list, not null, comes back for a bad poll id, so callers can iterate
            // the result directly.
            return pollId <= 0 ? new List<PollOptionInfo>() : dal.GetItems(pollId);
        }

        /// <summary>
        /// 选项的票数加一
        /// </summary>
        public void Poll(int optionId)
        {
            if (optionId > 0)
                dal.Poll(optionId);
        }
    }
}
