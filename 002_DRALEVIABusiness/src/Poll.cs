/*
 * Finds a poll either by numeric id or by template label name. Both overloads reject an unusable
 * key themselves and return null without a database call.
 */
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 投票
    /// </summary>
    public class Poll
    {
        private static readonly IPoll dal = DataAccess.CreatePoll();

        /// <summary>
        /// 取投票，没有时为 null
        /// </summary>
        public PollInfo GetItem(int id)
        {
            return id <= 0 ? null : dal.GetItem(id);
        }

        /// <summary>
        /// 按模板标签名取投票，没有时为 null
        /// </summary>
        public PollInfo GetItem(string labelName)
        {
            return string.IsNullOrEmpty(labelName) ? null : dal.GetItem(labelName);
        }
    }
}
