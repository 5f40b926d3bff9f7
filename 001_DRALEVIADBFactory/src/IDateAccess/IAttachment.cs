/*
 * Data-access contract for attachments. Records are inserted with an out id, and fetched, listed
 * or deleted either by their own ids or by a target table name and ids (descTabName, descTabIds)
 * plus an UploadFileType; GetMaxIndex works per descTabName.
 */
using System;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// Attachment 数据访问接口
    /// </summary>
    public interface IAttachment
    {
        int Insert(AttachmentInfo info, out long id);
        AttachmentInfo GetItem(long id);
        int Delete(long id);
        int Delete(string descTabIds, string descTabName, UploadFileType fileType);
        DataTable GetDataTable(string ids);
        DataTable GetDataTable(string descTabIds, string descTabName, UploadFileType fileType);
        int GetMaxIndex(string descTabName);
    }
}
