/*
 * Gathers the stored-procedure parameters and the view reading shared by the business-information
 * classes, so each class only adds its own extra parameters and columns. Insert and Update both
 * start from Parms, which puts the eight common parameters first and the caller's extras after
 * them, and both add an @ID parameter last. Read fills a BaseInfo from the first view row that
 * matches the id and returns that row so the caller can read its own columns. State maps the audit
 * column onto AuditingState.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DRALEVIA.Core.Data;
using DRALEVIA.Model;

namespace DRALEVIA.SQLServer
{
    /// <summary>
    /// 商业信息（供应、加工、招商、服务）数据类共用的读写。
    /// 发布与修改的存储过程用同名的参数 @U_ID、@SortID、@Title、@Content、@InfoType、@EndTime、@UseFulDate、@FieldID，
    /// 视图中的列名由各类给出，顺序为：编号、分类、分类名、标题、内容、类别、发布时间、截止时间、有效天数、属性行。
    /// </summary>
    internal static class LeadRows
    {
        /// <summary>
        /// 发布一条信息；存储过程以输出参数 @ID 给出新编号，同一会员已有同名信息时给出 -1，此时返回 -1
        /// </summary>
        public static int Insert(string procName, BaseInfo info, out long id, params SqlParameter[] extra)
        {
            // Declared as a BigInt output so the procedure can write the new id back; its Value is
            // read only after the call.
            SqlParameter newId = new SqlParameter("@ID", SqlDbType.BigInt);
            newId.Direction = ParameterDirection.Output;
            List<SqlParameter> parms = Parms(info, extra);
            parms.Add(newId);
            int result = SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, procName, parms.ToArray());
            // If no id is written back, id is 0. If -1 is written, the method returns -1 whatever
            // the row count, and id keeps -1.
            id = newId.Value == DBNull.Value ? 0 : Convert.ToInt64(newId.Value);
            return id < 0 ? -1 : result;
        }

        /// <summary>
        /// 按 info.InfoID 修改一条信息，返回影响的行数
        /// </summary>
        public static int Update(string procName, BaseInfo info, params SqlParameter[] extra)
        {
            List<SqlParameter> parms = Parms(info, extra);
            // Here @ID is an input taken from info.InfoID, unlike the output @ID in Insert.
            parms.Add(new SqlParameter("@ID", info.InfoID));
            return SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, procName, parms.ToArray());
        }

        private static List<SqlParameter> Parms(BaseInfo info, SqlParameter[] extra)
        {
            List<SqlParameter> parms = new List<SqlParameter> {
                new SqlParameter("@U_ID", info.UserID),
                new SqlParameter("@SortID", info.SortID),
                new SqlParameter("@Title", info.Title ?? ""),
                new SqlParameter("@Content", info.InfoContent ?? ""),
                new SqlParameter("@InfoType", info.InfoType),
                new SqlParameter("@EndTime", info.EndTime),
                new SqlParameter("@UseFulDate", info.UseFulDate),
                new SqlParameter("@FieldID", info.FieldID)
            };
            // An empty extra array adds nothing.
            parms.AddRange(extra);
            return parms;
        }

        /// <summary>
        /// 读出视图中编号为 id 的信息的共同部分，没有时为 null；cols 见类的说明
        /// </summary>
        public static DataRow Read(BaseInfo info, string view, long id, string[] cols)
        {
            // cols[0] names the key column, so IBI_ID with id 7 gives "where IBI_ID=7".
            DataRow row = MemberRows.First(view, "where " + cols[0] + "=" + id);
            if (row == null)
                return null;
            info.InfoID = id;
            // U_ID is read under a fixed name rather than through cols, so each view passed in
            // must have that column.
            info.UserID = MemberRows.Long(row, "U_ID");
            info.SortID = MemberRows.Long(row, cols[1]);
            info.SortName = MemberRows.Str(row, cols[2]);
            info.Title = MemberRows.Str(row, cols[3]);
            info.InfoContent = MemberRows.Str(row, cols[4]);
            info.InfoType = MemberRows.Int(row, cols[5]);
            // Both dates use Convert directly, so a NULL publish or end time throws instead of
            // defaulting.
            info.PublishTime = Convert.ToDateTime(row[cols[6]]);
            info.EndTime = Convert.ToDateTime(row[cols[7]]);
            info.UseFulDate = MemberRows.Int(row, cols[8]);
            info.FieldID = MemberRows.Int(row, cols[9]);
            info.State = State(row);
            return row;
        }

        /// <summary>
        /// 视图的 A_IsAudited 列表示的审核状态：1 通过，0 未通过，NULL 等待审核
        /// </summary>
        public static AuditingState State(DataRow row)
        {
            bool? audited = MemberRows.NullableBool(row, "A_IsAudited");
            return audited == null ? AuditingState.Wait : (audited.Value ? AuditingState.Pass : AuditingState.NoPass);
        }
    }
}
