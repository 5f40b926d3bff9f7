/*
 * Stores job postings in i_Engageinfo through stored procedures and reads them back from whatever
 * table or view the caller names. Insert and Update share the list from Parameters. Insert
 * replaces its first element, @EI_ID, with an output parameter so the new id comes back. GetItem
 * copies each column into Model.Engageinfo and reads P_Name only when the source has that column.
 * Delete removes rows by a list of EI_ID values.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DRALEVIA.Core.Data;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 招聘信息数据访问类（i_Engageinfo，视图 XYV_Engageinfo）
    /// </summary>
    public class Engageinfo : IEngageinfo
    {
        public int Insert(Model.Engageinfo info, out long id)
        {
            // The output parameter takes slot 0, which Parameters fills with @EI_ID.
            SqlParameter output = new SqlParameter("@EI_ID", SqlDbType.BigInt);
            output.Direction = ParameterDirection.Output;
            SqlParameter[] parms = Parameters(info);
            parms[0] = output;
            int rows = SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_InsertEngageinfo", parms);
            // A DBNull output yields id 0. The method returns the affected row count, not the id.
            id = output.Value == DBNull.Value ? 0 : Convert.ToInt64(output.Value);
            return rows;
        }

        public int Update(Model.Engageinfo info)
        {
            return SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_UpdateEngageinfo", Parameters(info));
        }

        public int Delete(string ids)
        {
            return MemberRows.Delete("i_Engageinfo", "where EI_ID in (" + MemberRows.IdList(ids) + ")");
        }

        /// <summary>
        /// 招聘信息，没有时为 null；table 为表时没有的列（如 P_Name）取默认值
        /// </summary>
        public Model.Engageinfo GetItem(long id, string table)
        {
            // table is placed into the query text, so it must name a source that has an EI_ID
            // column.
            DataRow row = MemberRows.First(table, "where EI_ID=" + id);
            if (row == null)
                return null;
            Model.Engageinfo info = new Model.Engageinfo();
            info.EI_ID = id;
            info.U_ID = MemberRows.Long(row, "U_ID");
            info.P_ID = MemberRows.Int(row, "P_ID");
            // Only a source that carries P_Name fills it; otherwise the field keeps its default
            // value.
            if (row.Table.Columns.Contains("P_Name"))
                info.P_Name = MemberRows.Str(row, "P_Name");
            info.EI_Job = MemberRows.Str(row, "EI_Job");
            info.EI_Branch = MemberRows.Str(row, "EI_Branch");
            info.EI_Number = MemberRows.Int(row, "EI_Number");
            info.EI_Sex = MemberRows.Str(row, "EI_Sex");
            info.EI_Age = MemberRows.Str(row, "EI_Age");
            info.EI_Eb = MemberRows.Str(row, "EI_Eb");
            info.EI_Experience = MemberRows.Str(row, "EI_Experience");
            info.EI_Pay = MemberRows.Str(row, "EI_Pay");
            info.EI_Type = MemberRows.Str(row, "EI_Type");
            info.EI_Nationality = MemberRows.Str(row, "EI_Nationality");
            info.EI_Request = MemberRows.Str(row, "EI_Request");
            // EI_EndDate and EI_AddDate go through Convert.ToDateTime, which does not accept
            // DBNull, so both must hold dates.
            info.EI_EndDate = Convert.ToDateTime(row["EI_EndDate"]);
            info.EI_AddDate = Convert.ToDateTime(row["EI_AddDate"]);
            info.WorkAreaID = MemberRows.Int(row, "WorkAreaID");
            return info;
        }

        private static SqlParameter[] Parameters(Model.Engageinfo info)
        {
            // @EI_ID must stay first because Insert overwrites element 0. EI_AddDate is read by
            // GetItem but never sent, and null text fields go as empty strings.
            return new SqlParameter[] {
                new SqlParameter("@EI_ID", info.EI_ID),
                new SqlParameter("@U_ID", info.U_ID),
                new SqlParameter("@P_ID", info.P_ID),
                new SqlParameter("@EI_Job", info.EI_Job ?? ""),
                new SqlParameter("@EI_Branch", info.EI_Branch ?? ""),
                new SqlParameter("@EI_Number", info.EI_Number),
                new SqlParameter("@EI_Sex", info.EI_Sex ?? ""),
                new SqlParameter("@EI_Age", info.EI_Age ?? ""),
                new SqlParameter("@EI_Eb", info.EI_Eb ?? ""),
                new SqlParameter("@EI_Experience", info.EI_Experience ?? ""),
                new SqlParameter("@EI_Pay", info.EI_Pay ?? ""),
                new SqlParameter("@EI_Type", info.EI_Type ?? ""),
                new SqlParameter("@EI_Nationality", info.EI_Nationality ?? ""),
                new SqlParameter("@EI_Request", info.EI_Request ?? ""),
                new SqlParameter("@EI_EndDate", info.EI_EndDate),
                new SqlParameter("@WorkAreaID", info.WorkAreaID)
            };
        }
    }
}
