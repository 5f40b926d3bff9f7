/*
 * Reads and writes investment-promotion records by handing the fields they share with the other
 * business-information classes to LeadRows and adding five text fields of their own. Insert and
 * Update both build those five extra parameters with Parms and pass them to LeadRows, which puts
 * the common parameters in front and runs the named stored procedure. GetItem reads the common
 * part from the view through cols, then fills the extra fields from the same row, while Delete and
 * UpdateEntityState work on the table directly with a cleaned id list.
 */
using System.Data;
using System.Data.SqlClient;
using DRALEVIA.Core.Data;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 招商信息数据访问类（i_InviteBusinessmanInfo，读自视图 XYV_InviteBusinessmanInfo）
    /// </summary>
    public class InviteBusinessmanInfo : IInviteBusinessmanInfo
    {
        /// <summary>
        /// These are view column names in the order LeadRows.Read expects. cols[0] is the key used
        /// in the where clause, and entries 1 to 9 are sort, sort name, title, content, type,
        /// publish date, end time, useful days and field id, so reordering them breaks the mapping.
        /// </summary>
        private static readonly string[] cols = { "IBI_ID", "IT_ID", "IT_Name", "IBI_Title", "IBI_Content", "IBI_Sign", "IBI_PublishDate", "IBI_EndTime", "IBI_UseFulDate", "IBI_FieldID" };

        public int Insert(Model.InviteBusinessmanInfo info, out long id)
        {
            return LeadRows.Insert("XYP_InsertInviteBusinessmanInfo", info, out id, Parms(info));
        }

        public int Update(Model.InviteBusinessmanInfo info)
        {
            return LeadRows.Update("XYP_UpdateInviteBusinessmanInfo", info, Parms(info));
        }

        private static SqlParameter[] Parms(Model.InviteBusinessmanInfo info)
        {
            // Null strings become empty strings so every extra parameter carries a value.
            return new SqlParameter[] {
                new SqlParameter("@Area", info.A_Area ?? ""),
                new SqlParameter("@QuondamProduct", info.QuondamProduct ?? ""),
                new SqlParameter("@Demand", info.Demand ?? ""),
                new SqlParameter("@Support", info.Support ?? ""),
                new SqlParameter("@URL", info.URL ?? "")
            };
        }

        /// <summary>
        /// 取招商信息（含分类名与审核状态），没有时为 null
        /// </summary>
        public Model.InviteBusinessmanInfo GetItem(long id)
        {
            Model.InviteBusinessmanInfo info = new Model.InviteBusinessmanInfo();
            // Read fills the common fields, and the row it returns is reused below for the columns
            // only this class knows.
            DataRow row = LeadRows.Read(info, "XYV_InviteBusinessmanInfo", id, cols);
            if (row == null)
                return null;
            // The extra columns carry the IBI_ prefix, although their procedure parameters do not.
            info.A_Area = MemberRows.Str(row, "IBI_Area");
            info.QuondamProduct = MemberRows.Str(row, "IBI_QuondamProduct");
            info.Demand = MemberRows.Str(row, "IBI_Demand");
            info.Support = MemberRows.Str(row, "IBI_Support");
            info.URL = MemberRows.Str(row, "IBI_URL");
            return info;
        }

        public int Delete(string ids)
        {
            // IdList drops items that are not numbers, so "3,x,5" deletes ids 3 and 5, and input
            // with no numbers becomes "in (0)".
            return MemberRows.Delete("i_InviteBusinessmanInfo", "where IBI_ID in (" + MemberRows.IdList(ids) + ")");
        }

        /// <summary>
        /// 启用（true）或暂停（false）若干条信息
        /// </summary>
        public int UpdateEntityState(bool state, string ids)
        {
            // The ids pass through the same IdList cleaning as Delete, and the bool goes in as a
            // parameter.
            return SqlHelper.ExecuteNonQuery(CommandType.Text,
                "update i_InviteBusinessmanInfo set IBI_Pause=@IBI_Pause where IBI_ID in (" + MemberRows.IdList(ids) + ")",
                new SqlParameter("@IBI_Pause", state));
        }
    }
}
