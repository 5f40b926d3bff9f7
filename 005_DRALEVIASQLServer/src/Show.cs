/*
 * Reads and writes exhibitions. GetItem and GetDataTable read from the view XYV_ShowInfo, Insert
 * publishes through XYP_InsertShowInfo and takes the new id from an output parameter, and Delete
 * removes rows from the table i_ShowInfo by id list.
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
    /// 展会信息数据访问类（i_ShowInfo，读自视图 XYV_ShowInfo）
    /// </summary>
    public class Show : IShow
    {
        /// <summary>
        /// 取展会信息，没有时为 null
        /// </summary>
        public ShowInfo GetItem(long id)
        {
            // id is a long, so the where text holds only a number; with no row the method returns
            // null.
            DataRow row = MemberRows.First("XYV_ShowInfo", "where SHI_ID=" + id);
            if (row == null)
                return null;
            ShowInfo info = new ShowInfo();
            info.InfoID = id;
            info.UserID = MemberRows.Long(row, "U_ID");
            info.Infotitle = MemberRows.Str(row, "SHI_Title");
            info.Contents = MemberRows.Str(row, "SHI_Content");
            info.Typeid = MemberRows.Long(row, "SHT_ID");
            info.Place = MemberRows.Str(row, "SHI_Place");
            info.Sponsor = MemberRows.Str(row, "SHI_Sponsor");
            // The two dates and SHI_EndDate are converted directly, so DBNull in any of them
            // throws.
            info.BeginTime = Convert.ToDateTime(row["SHI_BeginTime"]);
            info.EndTime = Convert.ToDateTime(row["SHI_EndTime"]);
            info.SHI_EndDate = Convert.ToDouble(row["SHI_EndDate"]);
            info.State = LeadRows.State(row);
            return info;
        }

        /// <summary>
        /// 发布展会，id 返回新编号；同一会员已有同名展会时 id 与返回值为 -1
        /// </summary>
        public int Insert(ShowInfo info, out long id)
        {
            // The new id comes back through this BigInt output parameter once the procedure has
            // run.
            SqlParameter newId = new SqlParameter("@ID", SqlDbType.BigInt) { Direction = ParameterDirection.Output };
            int result = SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_InsertShowInfo",
                new SqlParameter("@U_ID", info.UserID), new SqlParameter("@SHT_ID", info.Typeid),
                new SqlParameter("@SHI_Title", info.Infotitle ?? ""), new SqlParameter("@SHI_Content", info.Contents ?? ""),
                new SqlParameter("@SHI_Place", info.Place ?? ""), new SqlParameter("@SHI_Sponsor", info.Sponsor ?? ""),
                new SqlParameter("@SHI_BeginTime", info.BeginTime), new SqlParameter("@SHI_EndTime", info.EndTime),
                new SqlParameter("@SHI_InfoEndTime", info.InfoEndTime), new SqlParameter("@SHI_EndDate", info.SHI_EndDate), newId);
            // A DBNull output becomes 0 instead of throwing in Convert.ToInt64.
            id = newId.Value == DBNull.Value ? 0 : Convert.ToInt64(newId.Value);
            // Any negative id turns the return value into -1, whatever row count result holds,
            // while id keeps the negative value read. Otherwise the ExecuteNonQuery count is
            // passed back.
            return id < 0 ? -1 : result;
        }

        public int Delete(string ids)
        {
            return MemberRows.Delete("i_ShowInfo", "where SHI_ID in (" + MemberRows.IdList(ids) + ")");
        }

        /// <summary>
        /// 视图 XYV_ShowInfo 中满足条件的行；where、order 含关键字
        /// </summary>
        public DataTable GetDataTable(string where, string order)
        {
            // where and order are full clause texts with their keywords, for example "where
            // U_ID=5" and "order by SHI_ID desc".
            return MemberRows.Select("XYV_ShowInfo", where, order);
        }
    }
}
