/*
 * Lists the options of one poll and records a vote by incrementing an option's PO_Total counter in
 * XY_PollOption.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DRALEVIA.Core.Data;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 投票选项数据访问类（XY_PollOption）
    /// </summary>
    public class PollOption : IPollOption
    {
        public List<PollOptionInfo> GetItems(int pollId)
        {
            List<PollOptionInfo> list = new List<PollOptionInfo>();
            // Options come back ordered by PO_ID, so their order is the same on every call; if no
            // rows match, the list is empty.
            foreach (DataRow row in MemberRows.Select("XY_PollOption", "where P_ID=" + pollId, "order by PO_ID").Rows)
            {
                PollOptionInfo info = new PollOptionInfo();
                info.OptionId = MemberRows.Int(row, "PO_ID");
                info.PollId = MemberRows.Int(row, "P_ID");
                info.Option = MemberRows.Str(row, "PO_Option");
                info.Total = MemberRows.Int(row, "PO_Total");
                list.Add(info);
            }
            return list;
        }

        public int Poll(int optionId)
        {
            // The increment runs as one UPDATE on the server, so each vote adds exactly 1 without
            // reading the old total in C#; the result is 0 when no option has this PO_ID.
            return SqlHelper.ExecuteNonQuery(CommandType.Text, "update XY_PollOption set PO_Total = PO_Total + 1 where PO_ID=@PO_ID",
                new SqlParameter("@PO_ID", optionId));
        }
    }
}
