/*
 * Stores company certificates in u_Certificate and reads them back from the view XYV_Certificate,
 * where LeadRows.State also takes the audit state from the row. Insert and Update send the same
 * list built by Parameters. Insert swaps its first slot for an output parameter so the procedure
 * can hand back the new CE_ID. GetDataTable passes the caller's where and order to
 * MemberRows.Select against the view.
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
    /// 企业证书数据访问类（u_Certificate，读自视图 XYV_Certificate）
    /// </summary>
    public class Certificate : ICertificate
    {
        public int Insert(CertificateInfo info, out long id)
        {
            SqlParameter output = new SqlParameter("@CE_ID", SqlDbType.BigInt);
            output.Direction = ParameterDirection.Output;
            SqlParameter[] parms = Parameters(info);
            // Slot 0 is replaced because Parameters puts @CE_ID first; reordering that list would
            // overwrite a different field.
            parms[0] = output;
            int rows = SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_InsertCertificate", parms);
            // A DBNull output gives id 0. The return value is the affected row count, not the id.
            id = output.Value == DBNull.Value ? 0 : Convert.ToInt64(output.Value);
            return rows;
        }

        public int Update(CertificateInfo info)
        {
            return SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_UpdateCertificate", Parameters(info));
        }

        /// <summary>
        /// 证书及其审核状态，没有时为 null
        /// </summary>
        public CertificateInfo GetItem(long id)
        {
            // CE_Begin, CE_Upto and CE_Addtime are converted directly, so the view must return
            // dates for them.
            DataRow row = MemberRows.First("XYV_Certificate", "where CE_ID=" + id);
            if (row == null)
                return null;
            CertificateInfo info = new CertificateInfo();
            info.CE_ID = id;
            info.U_ID = MemberRows.Long(row, "U_ID");
            info.CE_Name = MemberRows.Str(row, "CE_Name");
            info.CE_Organ = MemberRows.Str(row, "CE_Organ");
            info.CE_Type = MemberRows.Int(row, "CE_Type");
            info.CE_Begin = Convert.ToDateTime(row["CE_Begin"]);
            info.CE_Upto = Convert.ToDateTime(row["CE_Upto"]);
            info.CE_Isopen = MemberRows.Bool(row, "CE_Isopen");
            info.CE_Addtime = Convert.ToDateTime(row["CE_Addtime"]);
            info.AuditingState = LeadRows.State(row);
            return info;
        }

        public int Deletes(string ids)
        {
            return MemberRows.Delete("u_Certificate", "where CE_ID in (" + MemberRows.IdList(ids) + ")");
        }

        public DataTable GetDataTable(string where, string order)
        {
            return MemberRows.Select("XYV_Certificate", where, order);
        }

        private static SqlParameter[] Parameters(CertificateInfo info)
        {
            return new SqlParameter[] {
                new SqlParameter("@CE_ID", info.CE_ID),
                new SqlParameter("@U_ID", info.U_ID),
                new SqlParameter("@CE_Name", info.CE_Name ?? ""),
                new SqlParameter("@CE_Organ", info.CE_Organ ?? ""),
                new SqlParameter("@CE_Type", info.CE_Type),
                new SqlParameter("@CE_Begin", info.CE_Begin),
                new SqlParameter("@CE_Upto", info.CE_Upto),
                new SqlParameter("@CE_Isopen", info.CE_Isopen)
            };
        }
    }
}
