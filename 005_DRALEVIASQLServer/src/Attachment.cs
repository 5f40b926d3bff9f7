/*
 * Stores and reads attachments tied to a row of another table through DescTabName and DescTabID.
 * Inserts go through the XYP_InsertAttachment procedure, which returns the new key in an output
 * parameter. The single-item read uses pl_Attachment, and the list reads use XYV_Attachment.
 * FileTypeWhere adds the file-type filter shared by the filtered list read and the bulk delete.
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
    /// 附件数据访问类（pl_Attachment，读自视图 XYV_Attachment 以带出服务器地址 S_URL）
    /// </summary>
    public class Attachment : IAttachment
    {
        /// <summary>
        /// 保存附件，id 返回新编号
        /// </summary>
        public int Insert(AttachmentInfo info, out long id)
        {
            // Declared as an output BigInt so the procedure can hand back the new At_ID.
            SqlParameter newId = new SqlParameter("@At_ID", SqlDbType.BigInt);
            newId.Direction = ParameterDirection.Output;
            // Null strings are sent as empty strings.
            SqlParameter[] parms = {
                new SqlParameter("@DescTabName", info.DescTabName ?? ""),
                new SqlParameter("@DescTabID", info.DescTabID),
                new SqlParameter("@At_Index", info.At_Index),
                new SqlParameter("@At_Path", info.At_Path ?? ""),
                new SqlParameter("@At_FileType", info.At_FileType ?? ""),
                new SqlParameter("@At_FileFormat", info.At_FileFormat ?? ""),
                new SqlParameter("@At_Remark", info.At_Remark ?? ""),
                new SqlParameter("@At_PulishDate", info.At_PulishDate),
                new SqlParameter("@S_ID", info.S_ID),
                newId
            };
            int result = SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "XYP_InsertAttachment", parms);
            // The output value can be read only after execution. A DBNull result sets id to 0, and
            // the method returns ExecuteNonQuery's result, not the id.
            id = newId.Value == DBNull.Value ? 0 : Convert.ToInt64(newId.Value);
            return result;
        }

        /// <summary>
        /// 取附件，没有时为 null
        /// </summary>
        public AttachmentInfo GetItem(long id)
        {
            // Reads the base table, not the view that adds S_URL.
            DataRow row = MemberRows.First("pl_Attachment", "where At_ID=" + id);
            if (row == null)
                return null;
            AttachmentInfo info = new AttachmentInfo();
            info.At_ID = id;
            info.DescTabName = MemberRows.Str(row, "DescTabName");
            info.DescTabID = MemberRows.Long(row, "DescTabID");
            info.At_Index = MemberRows.Int(row, "At_Index");
            info.At_Path = MemberRows.Str(row, "At_Path");
            info.At_FileType = MemberRows.Str(row, "At_FileType");
            info.At_FileFormat = MemberRows.Str(row, "At_FileFormat");
            info.At_Remark = MemberRows.Str(row, "At_Remark");
            info.At_PulishDate = Convert.ToDateTime(row["At_PulishDate"]);
            info.S_ID = MemberRows.Int(row, "S_ID");
            return info;
        }

        public int Delete(long id)
        {
            return MemberRows.Delete("pl_Attachment", "where At_ID=" + id);
        }

        /// <summary>
        /// 删除若干行（逗号分隔的 DescTabID）的某类附件
        /// </summary>
        public int Delete(string descTabIds, string descTabName, UploadFileType fileType)
        {
            // Only rows of the named table among the listed ids are removed, further narrowed by
            // FileTypeWhere. A file type with no clause removes every attachment of those rows.
            return SqlHelper.ExecuteNonQuery(CommandType.Text,
                "delete from pl_Attachment where DescTabName=@DescTabName and DescTabID in (" + MemberRows.IdList(descTabIds) + ")" + FileTypeWhere(fileType),
                new SqlParameter("@DescTabName", descTabName ?? ""));
        }

        /// <summary>
        /// 逗号分隔的附件编号对应的附件
        /// </summary>
        public DataTable GetDataTable(string ids)
        {
            // Ordered by At_Index, with At_ID breaking ties between equal indices.
            return MemberRows.Select("XYV_Attachment", "where At_ID in (" + MemberRows.IdList(ids) + ")", "order by At_Index, At_ID");
        }

        /// <summary>
        /// 若干行（逗号分隔的 DescTabID）的某类附件，按序号排列
        /// </summary>
        public DataTable GetDataTable(string descTabIds, string descTabName, UploadFileType fileType)
        {
            return SqlHelper.ExecuteTable(CommandType.Text,
                "select * from XYV_Attachment where DescTabName=@DescTabName and DescTabID in (" + MemberRows.IdList(descTabIds) + ")" +
                FileTypeWhere(fileType) + " order by At_Index, At_ID",
                new SqlParameter("@DescTabName", descTabName ?? ""));
        }

        /// <summary>
        /// 尚未归属（DescTabID = -1）的某表附件的最大序号，没有时为 0
        /// </summary>
        public int GetMaxIndex(string descTabName)
        {
            // max() always returns one row, which holds NULL when nothing matches, so the DBNull
            // check yields 0. For example, indices 1, 2 and 4 give 4.
            DataTable dt = SqlHelper.ExecuteTable(CommandType.Text,
                "select max(At_Index) from pl_Attachment where DescTabName=@DescTabName and DescTabID=-1",
                new SqlParameter("@DescTabName", descTabName ?? ""));
            return dt.Rows[0][0] == DBNull.Value ? 0 : Convert.ToInt32(dt.Rows[0][0]);
        }

        /// <summary>
        /// Each clause starts with ' and' so it can be appended after an existing where. NoPicture
        /// keeps every type except image, licenses included, and any other enum value adds no
        /// filter.
        /// </summary>
        private static string FileTypeWhere(UploadFileType fileType)
        {
            switch (fileType)
            {
                case UploadFileType.Image:
                    return " and At_FileType='image'";
                case UploadFileType.NoPicture:
                    return " and At_FileType<>'image'";
                case UploadFileType.BusinessLicense:
                    return " and At_FileType='license'";
                default:
                    return "";
            }
        }
    }
}
