/*
 * Data-access contract for feedback, limited to inserting one FeedbackInfo.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// Feedback 数据访问接口
    /// </summary>
    public interface IFeedback
    {
        int Insert(FeedbackInfo info);
    }
}
