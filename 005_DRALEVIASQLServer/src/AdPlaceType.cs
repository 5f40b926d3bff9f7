/*
 * Stores ad place categories. Insert and Update first count rows with the same name and return -1
 * on a clash, which keeps names unique. Parms builds the parameter set that both use.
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
    /// 广告位类别数据访问类（b_AdPlaceType）
    /// </summary>
    public class AdPlaceType : IAdPlaceType
    {
        public int Insert(AdPlaceTypeInfo info, ref int id)
        {
            // A duplicate name stops the insert with -1 and leaves id unchanged.
            if (BrandType.Count("select count(*) from b_AdPlaceType where AT_Name=@AT_Name", new SqlParameter("@AT_Name", info.AT_Name)) > 0)
                return -1;
            // SCOPE_IDENTITY in the same batch returns the key of this insert. The first cell
            // becomes id, and the method then returns 1.
            DataTable dt = SqlHelper.ExecuteTable(CommandType.Text,
                "insert into b_AdPlaceType (AT_Name, AT_PID, AT_Alt) values (@AT_Name, @AT_PID, @AT_Alt); select SCOPE_IDENTITY()", Parms(info));
            id = Convert.ToInt32(dt.Rows[0][0]);
            return 1;
        }

        public int Update(AdPlaceTypeInfo info)
        {
            // The AT_ID condition excludes the row being edited, so keeping its own name is not a
            // clash.
            if (BrandType.Count("select count(*) from b_AdPlaceType where AT_Name=@AT_Name and AT_ID<>@AT_ID", Parms(info)) > 0)
                return -1;
            return SqlHelper.ExecuteNonQuery(CommandType.Text, "update b_AdPlaceType set AT_Name=@AT_Name, AT_PID=@AT_PID, AT_Alt=@AT_Alt where AT_ID=@AT_ID", Parms(info));
        }

        /// <summary>
        /// Each call builds new SqlParameter objects, so in Update the count and the update never
        /// share them. A null AT_Alt is stored as an empty string.
        /// </summary>
        private static SqlParameter[] Parms(AdPlaceTypeInfo info)
        {
            return new SqlParameter[] {
                new SqlParameter("@AT_ID", info.AT_ID), new SqlParameter("@AT_Name", info.AT_Name),
                new SqlParameter("@AT_PID", info.AT_PID), new SqlParameter("@AT_Alt", info.AT_Alt ?? "")
            };
        }

        public int Delete(string ids)
        {
            return MemberRows.Delete("b_AdPlaceType", "where AT_ID in (" + MemberRows.IdList(ids) + ")");
        }

        public int GetSonType(string ids)
        {
            // Counts the categories whose parent is one of the listed ids.
            return BrandType.Count("select count(*) from b_AdPlaceType where AT_PID in (" + MemberRows.IdList(ids) + ")");
        }

        public DataTable GetDataTable(string where, string order)
        {
            return MemberRows.Select("b_AdPlaceType", where, order);
        }
    }
}
