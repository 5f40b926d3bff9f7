/*
 * Stores and reads attachments, each of which points to its owning row by table name and row id. A
 * fixed array maps each AttachmentItem to its table. Every call goes to one shared data access
 * object; the overloads differ only in how they build the id string, table name and file type they
 * pass on. GetInfoDefaultImgHref builds a full image address from the first image row by joining
 * its server address and its relative path.
 */
using System.Data;
using DRALEVIA.Model;
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 附件：每个附件以表名（DescTabName）和行编号（DescTabID）指向所属的信息
    /// </summary>
    public class Attachment
    {
        /// <summary>
        /// Created once, when the class is first used, and shared by all instances and static
        /// methods.
        /// </summary>
        private static readonly IAttachment dal = DataAccess.CreateAttachment();

        /// <summary>
        /// 各种 AttachmentItem 的附件所属的表，按 AttachmentItem 的值排列
        /// </summary>
        private static readonly string[] tabNames = {
            "Attachment", "i_Supply", "i_Demand", "i_InviteBusinessmanInfo", "i_ServiceInfo", "u_Barnd",
            "i_ShowInfo", "n_News", "u_User", "u_banner", "u_Individual", "u_Certificate"
        };

        /// <summary>
        /// 某种信息的附件所属的表名（保存附件时的 DescTabName）
        /// </summary>
        public static string GetDescTabName(AttachmentItem item)
        {
            // Indexes the array by the enum's integer value, so the array order must match
            // AttachmentItem; any value outside 0 to 11 throws IndexOutOfRangeException.
            return tabNames[(int)item];
        }

        /// <summary>
        /// 信息的默认图片（序号最小的图片）的地址，没有图片时为空串
        /// </summary>
        public static string GetInfoDefaultImgHref(AttachmentItem item, long id)
        {
            DataTable dt = dal.GetDataTable(id.ToString(), GetDescTabName(item), UploadFileType.Image);
            // The first row is the image with the smallest index, because the table comes back
            // ordered by index. The address is S_URL followed directly by At_Path, with no
            // separator added.
            return dt.Rows.Count > 0 ? dt.Rows[0]["S_URL"].ToString() + dt.Rows[0]["At_Path"].ToString() : "";
        }

        /// <summary>
        /// 保存附件，id 返回新编号；返回影响的行数
        /// </summary>
        public int Insert(AttachmentInfo info, out long id)
        {
            return dal.Insert(info, out id);
        }

        /// <summary>
        /// 取附件，没有时为 null
        /// </summary>
        public AttachmentInfo GetItem(long id)
        {
            return dal.GetItem(id);
        }

        public int Delete(long id)
        {
            return dal.Delete(id);
        }

        /// <summary>
        /// 删除若干条信息（逗号分隔的编号）的某类附件
        /// </summary>
        public int Delete(string ids, AttachmentItem item, UploadFileType fileType)
        {
            // ids is passed through unchanged as a comma-separated list; only the table name is
            // derived from item.
            return dal.Delete(ids, GetDescTabName(item), fileType);
        }

        /// <summary>
        /// 编号为 id 的附件（含服务器地址 S_URL）
        /// </summary>
        public DataTable GetDataTable(int id)
        {
            return dal.GetDataTable(id.ToString());
        }

        /// <summary>
        /// 逗号分隔的附件编号对应的附件
        /// </summary>
        public DataTable GetDataTable(string ids)
        {
            return dal.GetDataTable(ids);
        }

        /// <summary>
        /// 一条信息的某类附件，按序号排列
        /// </summary>
        public DataTable GetDataTable(long id, AttachmentItem item, UploadFileType fileType)
        {
            return dal.GetDataTable(id.ToString(), GetDescTabName(item), fileType);
        }

        /// <summary>
        /// 表 descTabName 中编号为 id 的行的全部附件
        /// </summary>
        public DataTable GetDataTable(string id, string descTabName)
        {
            // Passing UploadFileType.Unknown is how this overload asks for attachments of all
            // types.
            return dal.GetDataTable(id, descTabName, UploadFileType.Unknown);
        }

        /// <summary>
        /// 表 descTabName 中编号为 id 的行的某类附件
        /// </summary>
        public DataTable GetDataTable(string id, string descTabName, UploadFileType fileType)
        {
            return dal.GetDataTable(id, descTabName, fileType);
        }

        /// <summary>
        /// 尚未归属信息的某表附件的最大序号
        /// </summary>
        public int GetMaxIndex(string descTabName)
        {
            return dal.GetMaxIndex(descTabName);
        }
    }
}
