/*
 * Holds one attachment row that points to its owner by table name and id, with index 1, empty
 * strings and the creation time as defaults.
 */
using System;

namespace DRALEVIA.Model
{
    /// <summary>
    /// 附件（pl_Attachment）：DescTabName + DescTabID 指向所属的行，S_ID 是存放文件的服务器。
    /// </summary>
    public class AttachmentInfo
    {
        public long At_ID { get; set; }
        public string DescTabName { get; set; } = "";
        public long DescTabID { get; set; }
        /// <summary>序号，最小的是默认图片</summary>
        public int At_Index { get; set; } = 1;
        /// <summary>相对服务器地址的路径</summary>
        public string At_Path { get; set; } = "";
        /// <summary>image、license 或其它</summary>
        public string At_FileType { get; set; } = "";
        public string At_FileFormat { get; set; } = "";
        public string At_Remark { get; set; } = "";
        /// <summary>
        /// DateTime.Now is read when each object is constructed, not when it is saved.
        /// </summary>
        public DateTime At_PulishDate { get; set; } = DateTime.Now;
        public int S_ID { get; set; }
    }
}
