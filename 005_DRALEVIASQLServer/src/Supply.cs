/*
 * Handles supply information. Insert and Update give LeadRows the stored procedure, the info and
 * six supply-only parameters. GetItem lets LeadRows.Read fill the shared fields from the
 * XYV_Supply view, then reads the supply-only columns from the same row. GetAboutSellInfo lists
 * other audited supplies in the same category.
 */
using System.Data;
using System.Data.SqlClient;
using DRALEVIA.Core.Data;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 供应信息数据访问类（i_Supply，读自视图 XYV_Supply）
    /// </summary>
    public class Supply : ISupply
    {
        /// <summary>
        /// Shared view columns handed to LeadRows.Read; the supply-only columns are read separately
        /// in GetItem.
        /// </summary>
        private static readonly string[] cols = { "SD_ID", "PT_ID", "PT_Name", "SD_Title", "SD_Description", "SD_Flag", "SD_PublishDate", "SD_EndDate", "SD_UseFulDate", "SD_FieldID" };

        public int Insert(SupplyInfo info, out long id)
        {
            // The new row's id comes back through the out parameter; Parms supplies the extra
            // fields that the shared insert does not cover.
            return LeadRows.Insert("XYP_InsertSupply", info, out id, Parms(info));
        }

        public int Update(SupplyInfo info)
        {
            return LeadRows.Update("XYP_UpdateSupply", info, Parms(info));
        }

        private static SqlParameter[] Parms(SupplyInfo info)
        {
            // Built fresh for each call; a null Unit is sent as "".
            return new SqlParameter[] {
                new SqlParameter("@Price", info.Price),
                new SqlParameter("@Unit", info.Unit ?? ""),
                new SqlParameter("@LeastNum", info.LeastNum),
                new SqlParameter("@CountNum", info.CountNum),
                new SqlParameter("@IsPayMent", info.IsPayMent),
                new SqlParameter("@CompanyProductTypeId", info.CompanyProductTypeId)
            };
        }

        /// <summary>
        /// 取供应信息（含分类名与审核状态），没有时为 null
        /// </summary>
        public SupplyInfo GetItem(long id)
        {
            SupplyInfo info = new SupplyInfo();
            // Read fills info and also returns the row, so the supply-only columns below can be
            // read without a second query.
            DataRow row = LeadRows.Read(info, "XYV_Supply", id, cols);
            if (row == null)
                return null;
            // SD_Price is converted directly with Convert.ToDecimal, so it must not be null.
            info.Price = System.Convert.ToDecimal(row["SD_Price"]);
            info.Unit = MemberRows.Str(row, "SD_Unit");
            info.LeastNum = MemberRows.Int(row, "SD_LeastNum");
            info.CountNum = MemberRows.Int(row, "SD_CountNum");
            info.IsPayMent = MemberRows.Bool(row, "SD_IsPayMent");
            info.CompanyProductTypeId = MemberRows.Long(row, "companyproducttypeid");
            return info;
        }

        public int Deletes(string ids)
        {
            return MemberRows.Delete("i_Supply", "where SD_ID in (" + MemberRows.IdList(ids) + ")");
        }

        /// <summary>
        /// 与某条供应信息同分类的其它已审核供应信息，新发布的在前，最多 num 条
        /// </summary>
        public DataTable GetAboutSellInfo(long id, int num)
        {
            // num is written into "top" as text and only @SD_ID is a parameter, so num 5 gives
            // "select top 5 ...". The subquery takes the given supply's PT_ID; if that supply does
            // not exist it yields NULL, PT_ID=NULL matches nothing, and the table is empty.
            return SqlHelper.ExecuteTable(CommandType.Text,
                "select top " + num + " SD_ID, SD_Title, S_URL, At_Path from XYV_Supply where A_IsAudited=1 and SD_ID<>@SD_ID" +
                " and PT_ID=(select PT_ID from i_Supply where SD_ID=@SD_ID) order by SD_PublishDate desc",
                new SqlParameter("@SD_ID", id));
        }
    }
}
