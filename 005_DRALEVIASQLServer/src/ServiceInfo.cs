/*
 * Stores and reads service information: inserts and updates go through LeadRows with the XYP_
 * stored procedures, reads come from the XYV_ServiceInfo view, and deletes act on the
 * i_ServiceInfo table directly.
 */
using System.Data;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 服务信息数据访问类（i_ServiceInfo，读自视图 XYV_ServiceInfo）
    /// </summary>
    public class ServiceInfo : IServiceInfo
    {
        /// <summary>
        /// View column names handed to LeadRows.Read together with the id.
        /// </summary>
        private static readonly string[] cols = { "S_ID", "ST_ID", "ST_Name", "S_Title", "S_Content", "S_Flag", "S_AddTime", "S_EndTime", "S_UseFulDate", "S_FieldID" };

        public int Insert(ServiecInfo info, out long id)
        {
            // The new row's id comes back through the out parameter from LeadRows.Insert.
            return LeadRows.Insert("XYP_InsertServiceInfo", info, out id);
        }

        public int Update(ServiecInfo info)
        {
            return LeadRows.Update("XYP_UpdateServiceInfo", info);
        }

        /// <summary>
        /// 取服务信息（含分类名与审核状态），没有时为 null
        /// </summary>
        public ServiecInfo GetItem(long id)
        {
            ServiecInfo info = new ServiecInfo();
            // LeadRows.Read fills info in place; when it returns null, no row matched and the
            // partly built object is discarded.
            return LeadRows.Read(info, "XYV_ServiceInfo", id, cols) == null ? null : info;
        }

        public int Deletes(string ids)
        {
            return MemberRows.Delete("i_ServiceInfo", "where S_ID in (" + MemberRows.IdList(ids) + ")");
        }
    }
}
