/*
 * Serves two tables. u_Resume holds one resume per user; GetItem reads it and Update saves it
 * through XYP_UpdateResume. u_JobResume holds resumes sent to job posts; they are inserted, read
 * by id, deleted by id list and changed through the two setters. Both setters go through the
 * private Update(id, column, value), which writes the column name into the SQL and passes the
 * value and id as parameters.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DRALEVIA.Core;
using DRALEVIA.Core.Data;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 简历（u_Resume）与投递的简历（u_JobResume）数据访问类
    /// </summary>
    public class Resume : IResume
    {
        public ResumeInfo GetItem(long userId)
        {
            // userId is a long, so the where text holds only a number; with no resume row the
            // method returns null.
            DataRow row = MemberRows.First("u_Resume", "where U_ID=" + userId);
            if (row == null)
                return null;
            ResumeInfo info = new ResumeInfo();
            info.U_ID = userId;
            info.RE_Schoolage = MemberRows.Str(row, "RE_Schoolage");
            info.RE_JobYear = MemberRows.Str(row, "RE_JobYear");
            // Convert.ToDateTime throws when RE_Gyear holds DBNull, so this read needs the column
            // to be filled.
            info.RE_Gyear = Convert.ToDateTime(row["RE_Gyear"]);
            info.RE_Intentadd = MemberRows.Str(row, "RE_Intentadd");
            info.RE_School = MemberRows.Str(row, "RE_School");
            info.RE_Speciality = MemberRows.Str(row, "RE_Speciality");
            info.RE_Experience = MemberRows.Str(row, "RE_Experience");
            info.RE_Intentjob = MemberRows.Str(row, "RE_Intentjob");
            info.RE_Intentpay = MemberRows.Str(row, "RE_Intentpay");
            info.RE_Resume = MemberRows.Str(row, "RE_Resume");
            return info;
        }

        /// <summary>
        /// 保存简历，没有时新建；意向地区与期望月薪存为数字（不是数字时为 0）
        /// </summary>
        public int Update(ResumeInfo info)
        {
            // RE_Intentpay and RE_Intentadd are strings on ResumeInfo but are sent as ints through
            // MyConvert.GetInt32, so "3000" becomes 3000. The other text fields become empty
            // strings when null.
            return SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_UpdateResume",
                new SqlParameter("@U_ID", info.U_ID),
                new SqlParameter("@RE_School", info.RE_School ?? ""),
                new SqlParameter("@RE_Speciality", info.RE_Speciality ?? ""),
                new SqlParameter("@RE_Gyear", info.RE_Gyear),
                new SqlParameter("@RE_Schoolage", info.RE_Schoolage ?? ""),
                new SqlParameter("@RE_JobYear", info.RE_JobYear ?? ""),
                new SqlParameter("@RE_Intentjob", info.RE_Intentjob ?? ""),
                new SqlParameter("@RE_Intentpay", MyConvert.GetInt32(info.RE_Intentpay)),
                new SqlParameter("@RE_Intentadd", MyConvert.GetInt32(info.RE_Intentadd)),
                new SqlParameter("@RE_Experience", info.RE_Experience ?? ""),
                new SqlParameter("@RE_Resume", info.RE_Resume ?? ""));
        }

        public int Deletes(string ids)
        {
            // Deletes sent resumes from u_JobResume, not the resume itself, for each ER_ID in the
            // list built by MemberRows.IdList.
            return MemberRows.Delete("u_JobResume", "where ER_ID in (" + MemberRows.IdList(ids) + ")");
        }

        /// <summary>
        /// 个人会员应聘招聘信息：新的投递未处理、企业未查看
        /// </summary>
        public int Insert(long userId, long engageId)
        {
            // Only the user and job ids are written; the other columns of the new row are left to
            // the table.
            return SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into u_JobResume (U_ID, EI_ID) values (@U_ID, @EI_ID)",
                new SqlParameter("@U_ID", userId), new SqlParameter("@EI_ID", engageId));
        }

        public DataTable GetDataTable(long id)
        {
            // Returns the u_JobResume rows whose ER_ID equals id, so at most the one sent resume.
            return MemberRows.Select("u_JobResume", "where ER_ID=" + id, "");
        }

        public void UpdateLookTyep(long id, int lookType)
        {
            // The affected-row count is discarded here, while UpdateType returns it.
            Update(id, "ER_LookType", lookType);
        }

        public int UpdateType(long id, int state)
        {
            return Update(id, "RE_Estate", state);
        }

        /// <summary>
        /// column is concatenated into the SQL text, so it must be a real u_JobResume column name;
        /// both callers pass fixed names.
        /// </summary>
        private static int Update(long id, string column, int value)
        {
            return SqlHelper.ExecuteNonQuery(CommandType.Text, "update u_JobResume set " + column + "=@Value where ER_ID=@ER_ID",
                new SqlParameter("@Value", value), new SqlParameter("@ER_ID", id));
        }
    }
}
