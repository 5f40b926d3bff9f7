/*
 * Maps demand entries. LeadRows handles the shared columns, and this class adds only price, unit,
 * least and count numbers. Insert and Update pass the four extra values from Parms to LeadRows.
 * GetItem has LeadRows read the row from XYV_Demand, then fills the extra fields from that same
 * row.
 */
using System.Data;
using System.Data.SqlClient;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 加工信息数据访问类（i_Demand，读自视图 XYV_Demand）
    /// </summary>
    public class Demand : IDemand
    {
        /// <summary>
        /// Column names handed to LeadRows.Read. SD_Price, SD_Unit, SD_LeastNum and SD_CountNum are
        /// read separately in GetItem.
        /// </summary>
        private static readonly string[] cols = { "SD_ID", "MT_ID", "MT_Name", "SD_Title", "SD_Description", "SD_Flag", "SD_PublishDate", "SD_EndDate", "SD_UseFulDate", "SD_FieldID" };

        public int Insert(DemandInfo info, out long id)
        {
            return LeadRows.Insert("XYP_InsertDemand", info, out id, Parms(info));
        }

        public int Update(DemandInfo info)
        {
            return LeadRows.Update("XYP_UpdateDemand", info, Parms(info));
        }

        private static SqlParameter[] Parms(DemandInfo info)
        {
            return new SqlParameter[] {
                new SqlParameter("@Price", info.Price),
                new SqlParameter("@Unit", info.Unit ?? ""),
                new SqlParameter("@LeastNum", info.LeastNum),
                new SqlParameter("@CountNum", info.CountNum)
            };
        }

        /// <summary>
        /// 取加工信息（含分类名与审核状态），没有时为 null
        /// </summary>
        public DemandInfo GetItem(long id)
        {
            // info is passed into LeadRows.Read along with the view, id and column list. A null
            // row makes the method return null and info is dropped.
            DemandInfo info = new DemandInfo();
            DataRow row = LeadRows.Read(info, "XYV_Demand", id, cols);
            if (row == null)
                return null;
            // SD_Price goes through Convert.ToDecimal, which does not accept DBNull, so the view
            // must return a price.
            info.Price = System.Convert.ToDecimal(row["SD_Price"]);
            info.Unit = MemberRows.Str(row, "SD_Unit");
            info.LeastNum = MemberRows.Int(row, "SD_LeastNum");
            info.CountNum = MemberRows.Int(row, "SD_CountNum");
            return info;
        }

        public int Deletes(string ids)
        {
            return MemberRows.Delete("i_Demand", "where SD_ID in (" + MemberRows.IdList(ids) + ")");
        }
    }
}
