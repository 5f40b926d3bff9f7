/*
 * Reads exhibition information from the XYV_ShowInfo view into a ShowInfo, including the review
 * state worked out by LeadRows.State, and deletes from the base table i_ShowInfo.
 */
using System;
using System.Data;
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
            // Reads go to the view, which supplies columns such as the type and state fields that
            // the mapping below uses.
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
            // The begin and end times and SHI_EndDate are converted directly with Convert, so
            // these columns must hold values for GetItem to succeed.
            info.BeginTime = Convert.ToDateTime(row["SHI_BeginTime"]);
            info.EndTime = Convert.ToDateTime(row["SHI_EndTime"]);
            info.SHI_EndDate = Convert.ToDouble(row["SHI_EndDate"]);
            info.State = LeadRows.State(row);
            return info;
        }

        public int Delete(string ids)
        {
            // Deletes act on the base table i_ShowInfo, since rows cannot be removed through the
            // view here.
            return MemberRows.Delete("i_ShowInfo", "where SHI_ID in (" + MemberRows.IdList(ids) + ")");
        }

        /// <summary>
        /// 视图 XYV_ShowInfo 中满足条件的行；where、order 含关键字
        /// </summary>
        public DataTable GetDataTable(string where, string order)
        {
            // where and order are full clauses, for example "where SHT_ID=3" and "order by SHI_ID
            // desc".
            return MemberRows.Select("XYV_ShowInfo", where, order);
        }
    }
}
