/*
 * Saves a feedback message through the data access layer.
 */
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 反馈留言
    /// </summary>
    public class Feedback
    {
        private static readonly IFeedback dal = DataAccess.CreateFeedback();

        /// <summary>
        /// 保存留言，返回保存的条数，出错时返回 -2
        /// </summary>
        public int Insert(FeedbackInfo info)
        {
            // A null message returns -2 without reaching the database.
            if (info == null)
                return -2;
            return dal.Insert(info);
        }
    }
}
