/*
 * Saves a feedback message through the XYP_InsertFeedback stored procedure, turning the model's
 * text time into a DateTime first.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DRALEVIA.Core.Data;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 反馈留言数据访问类（b_Feedback）
    /// </summary>
    public class Feedback : IFeedback
    {
        public int Insert(FeedbackInfo info)
        {
            DateTime addTime;
            // Addtime is a string. When it is null or cannot be parsed, the local server time at
            // the call is used instead.
            if (!DateTime.TryParse(info.Addtime, out addTime))
                addTime = DateTime.Now;
            // Null text fields are sent as empty strings. @F_Content takes the model's Centent
            // property, and Type goes as is.
            SqlParameter[] parms = {
                new SqlParameter("@F_Title", info.Title ?? ""),
                new SqlParameter("@F_Type", info.Type),
                new SqlParameter("@F_Content", info.Centent ?? ""),
                new SqlParameter("@F_Name", info.Name ?? ""),
                new SqlParameter("@F_Email", info.Email ?? ""),
                new SqlParameter("@F_Telephone", info.Telephone ?? ""),
                new SqlParameter("@F_AddTime", addTime)
            };
            return SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_InsertFeedback", parms);
        }
    }
}
