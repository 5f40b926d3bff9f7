/*
 * Keeps news articles, whose channel ids are stored as comma-separated text in NT_ID. Insert and
 * Update share Parameters, which puts the id parameter first: an output for Insert, which reads
 * the new id back, and an input for Update. GetItem maps a row onto NewsInfo. GetAboutNews uses
 * GetItem to find the article's first channel, queries other audited articles that list that
 * channel, and adds each result's channel name through NewsTitles.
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
    /// 资讯数据访问类（n_News；所属频道编号以逗号分隔存于 NT_ID 列）
    /// </summary>
    public class News : INews
    {
        /// <summary>
        /// 添加资讯；同一栏目（NT_ID 相同）已有同标题资讯时不添加，返回 -1
        /// </summary>
        public int Insert(NewsInfo info, out long newsId)
        {
            // An output BigInt parameter through which XYP_InsertNews writes the new id.
            SqlParameter id = new SqlParameter("@NS_ID", SqlDbType.BigInt);
            id.Direction = ParameterDirection.Output;
            SqlParameter[] parms = Parameters(info, id);
            int result = SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_InsertNews", parms);
            newsId = id.Value == DBNull.Value ? 0 : Convert.ToInt64(id.Value);
            // A missing id, or an id of 0 or less, returns -1. newsId then holds 0 when no value
            // came back, or the value the procedure wrote.
            return newsId > 0 ? result : -1;
        }

        public int Update(NewsInfo info)
        {
            return SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_UpdateNews",
                Parameters(info, new SqlParameter("@NS_ID", info.NewsId)));
        }

        public int Delete(string ids)
        {
            return MemberRows.Delete("n_News", "where NS_ID in (" + MemberRows.IdList(ids) + ")");
        }

        public NewsInfo GetItem(long newsId)
        {
            DataRow row = MemberRows.First("n_News", "where NS_ID=" + newsId);
            if (row == null)
                return null;
            NewsInfo info = new NewsInfo();
            info.NewsId = MemberRows.Long(row, "NS_ID");
            info.TypeIds = MemberRows.Str(row, "NT_ID");
            info.Title = MemberRows.Str(row, "NS_NewsName");
            info.SubTitle = MemberRows.Str(row, "NS_SubTitle");
            info.Content = MemberRows.Str(row, "NS_Content");
            info.Keyword = MemberRows.Str(row, "NS_Keyword");
            info.Author = MemberRows.Str(row, "NS_Author");
            info.Origin = MemberRows.Str(row, "NS_Origin");
            info.Leadin = MemberRows.Str(row, "NS_Leadin");
            info.AreaIds = MemberRows.Str(row, "NS_AreaIds");
            info.TradeIds = MemberRows.Str(row, "NS_TradeIds");
            info.IsAllowComment = MemberRows.Bool(row, "NS_IsAllowComment");
            info.Type = (NewsType)MemberRows.Int(row, "NS_Type");
            // AddTime is kept as text in yyyy-MM-dd HH:mm:ss form, and Parameters parses it back
            // when saving.
            info.AddTime = Convert.ToDateTime(row["NS_AddTime"]).ToString("yyyy-MM-dd HH:mm:ss");
            info.ClickNumber = MemberRows.Int(row, "NS_Count");
            info.Contributor = MemberRows.Long(row, "contributor");
            info.HeadlineNewsUrl = MemberRows.Str(row, "NS_HeadlineNewsUrl");
            info.PicUrl = MemberRows.Str(row, "NS_PicUrl");
            // The stored number is cast straight to AuditingState, so it must match the enum's
            // values; NULL reads as 0.
            info.State = (AuditingState)MemberRows.Int(row, "NS_IsAuditing");
            info.IsTop = MemberRows.Bool(row, "NS_IsTop");
            info.IsHot = MemberRows.Bool(row, "NS_IsHot");
            info.IsCommend = MemberRows.Bool(row, "NS_IsCommand");
            info.IsSlide = MemberRows.Bool(row, "NS_IsSlide");
            info.HTMLPage = MemberRows.Str(row, "NS_HTMLPage");
            info.TopicType = MemberRows.Str(row, "NS_TopicType");
            return info;
        }

        /// <summary>
        /// 与该资讯同在第一个频道的其他已审核资讯，最新的 num 条；NT_Name 为各条第一个频道的名称
        /// </summary>
        public DataTable GetAboutNews(long newsId, int num)
        {
            // Returns null when the article itself does not exist.
            NewsInfo news = GetItem(newsId);
            if (news == null)
                return null;
            int typeId;
            // The channel text goes through Utils.RemoveComma, is split on commas and its first
            // item is parsed; if parsing fails, typeId stays 0.
            int.TryParse(DRALEVIA.Core.Utils.RemoveComma(news.TypeIds).Split(',')[0], out typeId);
            string t = typeId.ToString();
            // The four patterns match the channel as the whole list, at its start, in the middle
            // or at its end. For t "5", the NT_ID values "5", "5,9", "3,5,9" and "3,5" all match,
            // while "15,9" does not. num is joined into the text, and 0 gives top 0 and no rows.
            DataTable dt = SqlHelper.ExecuteTable(CommandType.Text, "select top " + num
                + " NS_ID as ns_id, NT_ID as nt_id, NS_NewsName as ns_newsName, NS_AddTime as ns_addtime from n_News"
                + " where NS_IsAuditing = 1 and NS_ID <> @NS_ID"
                + " and (NT_ID = @T0 or NT_ID like @T1 or NT_ID like @T2 or NT_ID like @T3) order by NS_ID desc",
                new SqlParameter("@NS_ID", newsId), new SqlParameter("@T0", t), new SqlParameter("@T1", t + ",%"),
                new SqlParameter("@T2", "%," + t + ",%"), new SqlParameter("@T3", "%," + t));
            // The column is added after the query, so names are filled row by row from
            // n_NewsTitleInfo.
            dt.Columns.Add("NT_Name", typeof(string));
            NewsTitles titles = new NewsTitles();
            foreach (DataRow row in dt.Rows)
            {
                int first;
                // The same first-item rule is used for each result row, which costs one more query
                // through NewsTitles.GetItem; an unknown channel gives an empty name.
                int.TryParse(DRALEVIA.Core.Utils.RemoveComma(row["nt_id"].ToString()).Split(',')[0], out first);
                NewsTitlesInfo title = titles.GetItem(first);
                row["NT_Name"] = title == null ? "" : title.NT_Name;
            }
            return dt;
        }

        private static SqlParameter[] Parameters(NewsInfo info, SqlParameter id)
        {
            DateTime addTime;
            // An empty or unparsable AddTime falls back to the current time.
            if (!DateTime.TryParse(info.AddTime, out addTime))
                addTime = DateTime.Now;
            // id must stay the first element. Type and State are sent as short values of their
            // enums.
            return new SqlParameter[] {
                id,
                new SqlParameter("@NT_ID", info.TypeIds ?? ""),
                new SqlParameter("@NS_NewsName", info.Title ?? ""),
                new SqlParameter("@NS_SubTitle", info.SubTitle ?? ""),
                new SqlParameter("@NS_Content", info.Content ?? ""),
                new SqlParameter("@NS_Keyword", info.Keyword ?? ""),
                new SqlParameter("@NS_Author", info.Author ?? ""),
                new SqlParameter("@NS_Origin", info.Origin ?? ""),
                new SqlParameter("@NS_Leadin", info.Leadin ?? ""),
                new SqlParameter("@NS_AreaIds", info.AreaIds ?? ""),
                new SqlParameter("@NS_TradeIds", info.TradeIds ?? ""),
                new SqlParameter("@NS_IsAllowComment", info.IsAllowComment),
                new SqlParameter("@NS_Type", (short)info.Type),
                new SqlParameter("@NS_AddTime", addTime),
                new SqlParameter("@NS_Count", info.ClickNumber),
                new SqlParameter("@contributor", info.Contributor),
                new SqlParameter("@NS_HeadlineNewsUrl", info.HeadlineNewsUrl ?? ""),
                new SqlParameter("@NS_PicUrl", info.PicUrl ?? ""),
                new SqlParameter("@NS_IsAuditing", (short)info.State),
                new SqlParameter("@NS_IsTop", info.IsTop),
                new SqlParameter("@NS_IsHot", info.IsHot),
                new SqlParameter("@NS_IsCommand", info.IsCommend),
                new SqlParameter("@NS_IsSlide", info.IsSlide),
                new SqlParameter("@NS_HTMLPage", info.HTMLPage ?? ""),
                new SqlParameter("@NS_TopicType", info.TopicType ?? "")
            };
        }
    }
}
