/*
 * Handles picture uploads on pages that publish or edit information. Upload puts a new UploadInfo
 * into HttpContext.Items under one key, and Current reads it back for the rest of the request.
 * When the information exists (infoId > 0), the request is a POST with files and nothing was saved
 * earlier in the request, Save writes each image to the current upload server and inserts one
 * attachment row per file. The Saved flag is carried from the previous UploadInfo, so calling
 * Upload twice in one request stores the files only once.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using DRALEVIA.Business;
using DRALEVIA.Model;

namespace DRALEVIA.Page.Upload
{
    /// <summary>
    /// 图片上传组件：发布、修改信息的页面调用 Upload，表单（multipart/form-data）中的文件框随表单提交，
    /// 信息保存后（infoId &gt; 0）其中的图片存入当前上传服务器（Server）的目录并记入附件（Attachment）。
    /// 页面的上传框由 Current 给出的 UploadInfo 画出：已有的图片与还能上传的文件框。
    /// </summary>
    public static class UploadManage
    {
        private const string Key = "DRALEVIA.Page.Upload";
        /// <summary>
        /// Extensions are compared in lowercase without the dot; files of any other type are
        /// skipped.
        /// </summary>
        private static readonly string[] imageTypes = { "jpg", "jpeg", "gif", "png", "bmp" };

        /// <summary>
        /// 本次请求中页面的上传组件，页面没有时为 null
        /// </summary>
        public static UploadInfo Current
        {
            // Items lasts for one request, so Current is null until Upload has run during it.
            get { return HttpContext.Current.Items[Key] as UploadInfo; }
        }

        /// <summary>
        /// 设置页面的上传组件，并保存本次 POST 随表单上传的图片（一次请求只保存一次）。
        /// </summary>
        /// <param name="page">调用的页面</param>
        /// <param name="item">图片所属的信息种类，决定附件的表名</param>
        /// <param name="maxNum">一条信息最多的图片数，0 为不限</param>
        /// <param name="append">true：新图片排在已有图片之后；false：第 n 个文件框的图片替换序号为 n 的图片</param>
        /// <param name="infoId">图片所属的信息，0 为信息尚未保存</param>
        /// <param name="showSaved">上传框是否列出信息已有的图片</param>
        public static void Upload(System.Web.UI.Page page, AttachmentItem item, int maxNum, bool append, long infoId, bool showSaved = true)
        {
            HttpContext context = HttpContext.Current;
            UploadInfo info = Current;
            // Each call replaces the stored UploadInfo, but it keeps whether this request's files
            // were already stored.
            bool saved = info != null && info.Saved;
            info = new UploadInfo { TabName = Attachment.GetDescTabName(item), MaxNum = maxNum, InfoId = infoId, Saved = saved };
            context.Items[Key] = info;
            Attachment attachment = new Attachment();
            // With infoId 0 the files have nothing to belong to. They are stored only when the
            // page calls Upload again with the saved id.
            if (infoId > 0 && !saved && context.Request.HttpMethod == "POST" && context.Request.Files.Count > 0)
            {
                Save(context.Request.Files, info, attachment.GetDataTable(infoId, item, UploadFileType.Image), append);
                info.Saved = true;
            }
            // The pictures are read after Save so that new rows appear. With showSaved false or
            // infoId 0 the table is empty, so FreeNum shows MaxNum boxes (at least 1).
            info.Pictures = showSaved && infoId > 0 ? attachment.GetDataTable(infoId, item, UploadFileType.Image) : new DataTable();
        }

        private static void Save(HttpFileCollection files, UploadInfo info, DataTable saved, bool append)
        {
            Attachment attachment = new Attachment();
            DRALEVIA.Business.Server servers = new DRALEVIA.Business.Server();
            int serverId = servers.GetCurrentServerID();
            ServerInfo server = servers.GetItem(serverId);
            string date = DateTime.Now.ToString("yyyy-MM-dd");
            // 存放目录中从 Upload/ 起的部分是附件路径的开头，附件的地址为 S_URL + At_Path
            string root = server.S_Path.Replace('\\', '/');
            // Example: S_Path "D:\site\Upload\img\" becomes "D:/site/Upload/img/", and relative
            // becomes "Upload/img/". Without an "Upload/" part, relative is "" and At_Path starts
            // at the table name.
            string relative = root.IndexOf("Upload/", StringComparison.OrdinalIgnoreCase) >= 0 ? root.Substring(root.IndexOf("Upload/", StringComparison.OrdinalIgnoreCase)) : "";
            int count = saved.Rows.Count;
            // Numbering goes on after the highest index: saved indexes 1, 2 and 5 give next = 6,
            // and an empty table gives 1.
            int next = count == 0 ? 1 : Convert.ToInt32(saved.Compute("max(At_Index)", "")) + 1;
            for (int i = 0; i < files.Count; i++)
            {
                HttpPostedFile file = files[i];
                string ext = Path.GetExtension(file.FileName).TrimStart('.').ToLowerInvariant();
                if (file.ContentLength == 0 || Array.IndexOf(imageTypes, ext) < 0)
                    continue;
                // In replace mode the index is the file box position, so the third box (i = 2)
                // gets index 3 even when earlier boxes were empty or skipped.
                int index = append ? next : i + 1;
                if (!append)
                {
                    // Replace mode deletes the attachments already at this index and lowers count,
                    // so a replacement is not stopped by the limit.
                    foreach (DataRow row in saved.Select("At_Index=" + index))
                    {
                        attachment.Delete(Convert.ToInt64(row["At_ID"]));
                        count--;
                    }
                }
                // Suppose MaxNum is 3 and 3 pictures are kept in append mode: the first valid file
                // breaks the loop, and no later file is stored.
                if (info.MaxNum > 0 && count >= info.MaxNum)
                    break;
                // The name joins the day of the month, the time down to milliseconds and the box
                // position i, so two files stored in the same millisecond still differ.
                string name = DateTime.Now.ToString("ddHHmmssfff") + i + "." + ext;
                string folder = Path.Combine(server.S_Path, info.TabName, date);
                // The folder S_Path/TabName/yyyy-MM-dd is created when it is missing.
                Directory.CreateDirectory(folder);
                file.SaveAs(Path.Combine(folder, name));
                AttachmentInfo at = new AttachmentInfo
                {
                    DescTabName = info.TabName, DescTabID = info.InfoId, At_Index = index, At_FileType = "image", At_FileFormat = ext,
                    At_Path = relative + info.TabName + "/" + date + "/" + name, S_ID = serverId
                };
                attachment.Insert(at, out long id);
                count++;
                next++;
            }
        }
    }

    /// <summary>
    /// 页面的上传组件：附件表名、最多图片数、所属信息与已有的图片（XYV_Attachment 的行，含 S_URL、At_Path）
    /// </summary>
    public class UploadInfo
    {
        public string TabName { get; set; } = "";
        public int MaxNum { get; set; }
        public long InfoId { get; set; }
        public DataTable Pictures { get; set; } = new DataTable();
        internal bool Saved { get; set; }

        /// <summary>
        /// 还能上传的图片数（至少 1 个文件框）
        /// </summary>
        public int FreeNum
        {
            // With MaxNum 5 and 2 pictures the result is 3. A full list, or MaxNum 0 (no limit),
            // gives 1, because Math.Max keeps at least one box.
            get { return Math.Max(1, MaxNum - Pictures.Rows.Count); }
        }
    }
}
