/*
 * Loads one company news item from u_News by N_ID and saves edits to its title and content with a
 * parameterised update statement.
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
    /// 公司动态数据访问类（u_News，商铺经视图 XYV_UserNews 列出）
    /// </summary>
    public class UserNews : IUserNews
    {
        public UserNewsInfo GetItem(int id)
        {
            // A missing row yields null. A NULL N_AddTime is kept as null rather than converted.
            DataRow row = MemberRows.First("u_News", "where N_ID=" + id);
            if (row == null)
                return null;
            UserNewsInfo info = new UserNewsInfo();
            info.NewsId = MemberRows.Int(row, "N_ID");
            info.U_ID = MemberRows.Long(row, "U_ID");
            info.Title = MemberRows.Str(row, "N_title");
            info.Content = MemberRows.Str(row, "N_content");
            info.N_AddTime = row["N_AddTime"] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(row["N_AddTime"]);
            return info;
        }

        public int Update(UserNewsInfo info)
        {
            // Only title and content are written, so U_ID and N_AddTime stay as stored. Null text
            // is written as an empty string. An unknown N_ID updates zero rows, and that 0 is
            // returned.
            return SqlHelper.ExecuteNonQuery(CommandType.Text, "update u_News set N_title=@N_title, N_content=@N_content where N_ID=@N_ID",
                new SqlParameter("@N_title", info.Title ?? ""), new SqlParameter("@N_content", info.Content ?? ""),
                new SqlParameter("@N_ID", info.NewsId));
        }
    }
}
