/*
 * Loads one poll from XY_Poll either by numeric id or by label name, and both lookups hand their
 * row to ToInfo for mapping.
 */
using System.Data;
using System.Data.SqlClient;
using DRALEVIA.Core.Data;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 投票数据访问类（XY_Poll）
    /// </summary>
    public class Poll : IPoll
    {
        public PollInfo GetItem(int id)
        {
            // The row from MemberRows.First, or null, goes straight to ToInfo.
            return ToInfo(MemberRows.First("XY_Poll", "where P_ID=" + id));
        }

        public PollInfo GetItem(string labelName)
        {
            DataTable dt = SqlHelper.ExecuteTable(CommandType.Text, "select * from XY_Poll where P_LabelName=@P_LabelName",
                new SqlParameter("@P_LabelName", labelName));
            // When several polls share a label, the first returned row is used; an empty result
            // passes null to ToInfo.
            return ToInfo(dt.Rows.Count > 0 ? dt.Rows[0] : null);
        }

        private static PollInfo ToInfo(DataRow row)
        {
            // Null here is how both GetItem overloads report that no poll matched.
            if (row == null)
                return null;
            PollInfo info = new PollInfo();
            info.PollId = MemberRows.Int(row, "P_ID");
            info.Title = MemberRows.Str(row, "P_Title");
            info.LabelName = MemberRows.Str(row, "P_LabelName");
            info.IsMultiple = MemberRows.Bool(row, "P_IsMultiple");
            return info;
        }
    }
}
