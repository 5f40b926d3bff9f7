/*
 * Serves attachment requests, with the constructor doing all the work. It picks an action by which
 * parameter names appear in the raw URL, checked in a fixed order, and writes a bare text reply
 * instead of a rendered page. An upload request saves the posted file through UploadImg under the
 * current server's storage path, inserts an attachment record, and replies with the web path and
 * new key. The flag branches delete a record together with its file. The remaining branches look
 * records up and reply with their full URLs. Any exception is caught and its message becomes the
 * reply.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DRALEVIA.Template;
using DRALEVIA.Core;
using DRALEVIA.Business;
using DRALEVIA.Model;
using System.Data;
using System.IO;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
namespace DRALEVIA.Page
{
    public class ForUpload : BasePage
    {
        private static int S_ID;
        private string ServerDirc;
        public ForUpload()
        {
            pageinfo.IsCopyright = true;
            // Output is buffered and the expiry is set in the past, so browsers and proxies fetch
            // each reply again instead of reusing a cached one.
            HttpContext.Current.Response.Buffer = true;
            HttpContext.Current.Response.ExpiresAbsolute = System.DateTime.Now.AddSeconds(-1);
            HttpContext.Current.Response.Expires = 0;
            try
            {
                Attachment attachmentmodel = new Attachment();
                AttachmentInfo Information = null;
                // Branch order decides the action. A URL holding both FilePath and TabName is an
                // upload even if it also carries flag or At_ID. A URL with flag never reaches the
                // lookup branches below it.
                if (HttpContext.Current.Request.RawUrl.Contains("FilePath") && HttpContext.Current.Request.RawUrl.Contains("TabName"))
                {
                    // The server ID is read once here and used twice: UploadImg uses it to choose
                    // the storage folder, and the record stores it, so the file and the record
                    // name the same server.
                    S_ID = new DRALEVIA.Business.Server().GetCurrentServerID();
                    string TabName = HttpContext.Current.Request["TabName"].ToString();
                    string FilePath = HttpContext.Current.Request["FilePath"].ToString();
                    // UploadImg saves the posted file and returns its forward-slash path. That
                    // path is stored as At_Path and echoed in the reply.
                    string Filename = UploadImg(FilePath, S_ID);
                    AttachmentInfo At = new AttachmentInfo();
                    At.At_Path = Filename;
                    At.DescTabID = -1;
                    At.DescTabName = TabName;
                    // The photo value sets the attachment's order: "one" gives 1, "three" gives 2,
                    // "two" appends after the table's current maximum, and any other value leaves
                    // At_Index at its default. A missing photo parameter raises on ToString, and
                    // the catch reports it.
                    if (HttpContext.Current.Request["photo"].ToString() == "one")
                    {
                        At.At_Index = 1;
                    }
                    if (HttpContext.Current.Request["photo"].ToString() == "two")
                    {
                        // Example: if the highest index stored for this TabName is 3, the new
                        // index becomes 4. When GetMaxIndex returns 0 or less, the index becomes
                        // 2.
                        int index=attachmentmodel.GetMaxIndex(TabName);
                        if(index>0)
                        {
                            At.At_Index = index+1;
                        }
                        else
                        {
                            int a = 1;
                            At.At_Index = a+1;
                        }
                    }
                    if (HttpContext.Current.Request["photo"].ToString() == "three")
                    {
                        int a = 1;
                        At.At_Index = a+1;
                    }
                    At.At_FileType = "image";
                    // This takes everything after the first dot, so "a.jpg" gives "jpg" but
                    // "a.b.jpg" gives "b.jpg". A name with no dot yields the whole name, because
                    // IndexOf returns -1 and the start becomes 0.
                    At.At_FileFormat = FilePath.Substring(FilePath.IndexOf('.')+1);
                    At.At_Remark = "";
                    At.S_ID = S_ID;
                    long ID = -1;
                    // Insert signals success through its return value and hands back the new key
                    // through ID. The reply joins path and key with a comma, and an empty reply
                    // means Insert returned a negative value.
                    int I_ID = attachmentmodel.Insert(At, out ID);
                    if (I_ID >= 0)
                    {
                        HttpContext.Current.Response.Write(Filename + "," + ID.ToString());
                    }
                    else
                    {
                        HttpContext.Current.Response.Write("");
                    }
                   
                }
               else if (HttpContext.Current.Request.RawUrl.Contains("flag"))
                {
                    // Four sibling checks perform the same delete. The last two read the delete
                    // and str parameters, so if flag holds another value and those parameters are
                    // absent, ToString on null raises and the catch replies with the message.
                    if (HttpContext.Current.Request.QueryString["flag"].ToString() == "delete")
                    {
                        if (HttpContext.Current.Request.QueryString["At_ID"].ToString() != "")
                        {
                            Information = new AttachmentInfo();
                            // A non-numeric At_ID makes Convert.ToInt32 throw before anything is
                            // removed.
                            Information = attachmentmodel.GetItem(System.Convert.ToInt32(HttpContext.Current.Request.QueryString["At_ID"].ToString()));
                            // The file is removed first, resolved against the application root,
                            // and then the record. If the record is not found or the file is
                            // already gone, only the record delete runs.
                            if (Information != null && File.Exists(Server.MapPath("~/") + Information.At_Path))
                            {
                                File.Delete(Server.MapPath("~/") + Information.At_Path);
                            }
                            attachmentmodel.Delete(System.Convert.ToInt32(HttpContext.Current.Request.QueryString["At_ID"].ToString()));
                            // On success the reply is the path of an image inside the current
                            // template, not a status code.
                            HttpContext.Current.Response.Write("/templates/" + config.TemplatePath + "/images/WelcomeInfro_32.gif");
                        }
                    }
                   else  if (HttpContext.Current.Request.QueryString["flag"].ToString() == "deletes")
                    {
                        if (HttpContext.Current.Request.QueryString["At_ID"].ToString() != "")
                        {
                            Information = new AttachmentInfo();
                            Information = attachmentmodel.GetItem(System.Convert.ToInt32(HttpContext.Current.Request.QueryString["At_ID"].ToString()));
                            if (Information != null && File.Exists(Server.MapPath("~/") + Information.At_Path))
                            {
                                File.Delete(Server.MapPath("~/") + Information.At_Path);
                            }
                            attachmentmodel.Delete(System.Convert.ToInt32(HttpContext.Current.Request.QueryString["At_ID"].ToString()));
                            HttpContext.Current.Response.Write("/templates/" + config.TemplatePath + "/images/WelcomeInfro_32.gif");
                        }
                    }
                    else if (HttpContext.Current.Request.QueryString["delete"].ToString() == "de")
                    {
                        if (HttpContext.Current.Request.QueryString["At_ID"].ToString() != "")
                        {
                            Information = new AttachmentInfo();
                            Information = attachmentmodel.GetItem(System.Convert.ToInt32(HttpContext.Current.Request.QueryString["At_ID"].ToString()));
                            if (Information != null && File.Exists(Server.MapPath("~/") + Information.At_Path))
                            {
                                File.Delete(Server.MapPath("~/") + Information.At_Path);
                            }
                            attachmentmodel.Delete(System.Convert.ToInt32(HttpContext.Current.Request.QueryString["At_ID"].ToString()));
                            HttpContext.Current.Response.Write("/templates/" + config.TemplatePath + "/images/WelcomeInfro_32.gif");
                        }
                    }
                    else if (HttpContext.Current.Request.QueryString["str"].ToString() == "de")
                    {
                        if (HttpContext.Current.Request.QueryString["At_ID"].ToString() != "")
                        {
                            Information = new AttachmentInfo();
                            Information = attachmentmodel.GetItem(System.Convert.ToInt32(HttpContext.Current.Request.QueryString["At_ID"].ToString()));
                            if (Information != null && File.Exists(Server.MapPath("~/") + Information.At_Path))
                            {
                                File.Delete(Server.MapPath("~/") + Information.At_Path);
                            }
                            attachmentmodel.Delete(System.Convert.ToInt32(HttpContext.Current.Request.QueryString["At_ID"].ToString()));
                            HttpContext.Current.Response.Write("/templates/" + config.TemplatePath + "/images/WelcomeInfro_32.gif");
                        }
                    }
                }
                else if (HttpContext.Current.Request.RawUrl.Contains("At_ID"))
                {
                    Attachment AT = new Attachment();
                    string S_URl = "";
                    // Convert.ToInt32 turns a missing At_ID (null) into 0. With no matching row
                    // the reply is an empty string; otherwise it is the server's S_URL followed by
                    // the stored At_Path.
                    DataTable dt = AT.GetDataTable(System.Convert.ToInt32(HttpContext.Current.Request["At_ID"]));
                    if (dt.Rows.Count > 0)
                    {
                        S_URl = dt.Rows[0]["S_URL"].ToString() + dt.Rows[0]["At_Path"].ToString();
                    }
                    HttpContext.Current.Response.Write(S_URl);
                }
                else if (HttpContext.Current.Request.RawUrl.Contains("atds"))
                {
                    Attachment AT = new Attachment();
                    string S_URl = "";
                   string atds = HttpContext.Current.Request["atds"].ToString();
                    // The atds value goes to the business layer as given. Each returned row
                    // contributes its S_URL plus At_Path.
                    DataTable dt = AT.GetDataTable(atds);
                    if (dt.Rows.Count > 0)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            // Each URL is prefixed with a comma and the first comma is cut off
                            // below, so two rows give "u1,u2" with no leading separator.
                            S_URl += "," + dt.Rows[i]["S_URL"].ToString() + dt.Rows[i]["At_Path"].ToString();
                        }
                        if (S_URl.Length > 0)
                        {
                            S_URl = S_URl.Substring(1);
                        }
                    }
                    HttpContext.Current.Response.Write(S_URl);
                }
                else if (HttpContext.Current.Request.RawUrl.Contains("bigimage"))
                {
                    Attachment AT = new Attachment();
                    string S_URl = "";
                    // This is the same lookup as the At_ID branch, keyed by the bigimage value
                    // itself.
                    DataTable dt = AT.GetDataTable(System.Convert.ToInt32(HttpContext.Current.Request["bigimage"]));
                    if (dt.Rows.Count > 0)
                    {
                        S_URl = dt.Rows[0]["S_URL"].ToString() + dt.Rows[0]["At_Path"].ToString();
                    }
                    HttpContext.Current.Response.Write(S_URl);
                }
            }
            catch (Exception Ex)
            {
                // Line feeds are removed so the error reply stays on a single line.
                HttpContext.Current.Response.Write(Ex.Message.Replace("\n", ""));
            }
        }
        /// <summary>
        /// Saves the first posted file under server S_ID's disk root, in a folder per TabName and
        /// per day, and returns the path from "Upload/" onward with forward slashes. The disk
        /// folder and the returned path are built from the same TabName, day folder and file name,
        /// so changes to one must be matched in the other.
        /// </summary>
        private string UploadImg(string Path, int S_ID)
        {
            DRALEVIA.Business.Server Serverwm = new DRALEVIA.Business.Server();
            string D_Year, D_Month, D_Day;
            ServerInfo serverInfo = new ServerInfo();
            D_Year = DateTime.Now.Year.ToString();
            D_Month = DateTime.Now.Month.ToString();
            D_Day = DateTime.Now.Day.ToString();
            // Month and day are zero-padded to two digits, so month 3 and day 7 give a day folder
            // ending in "-03-07".
            if (D_Month.Length == 2)
                D_Month = D_Month.ToString();
            else
                D_Month = "0" + D_Month.ToString();
            if (D_Day.Length == 2)
                D_Day = D_Day.ToString();
            else
                D_Day = "0" + D_Day.ToString();
            string NePath = D_Year.ToString() + "-" + D_Month.ToString() + "-" + D_Day.ToString();
            // The server record supplies both the web root (S_URL) and the disk root (S_Path) of
            // the chosen server.
            serverInfo = Serverwm.GetItem(S_ID);
            string ADD_NewPath = string.Empty;
            ServerDirc = serverInfo.S_URL.ToString();
            ADD_NewPath = serverInfo.S_Path.ToString();
            // The name is built from day, hour, minute, second and millisecond, padded to 2, 2, 2,
            // 2 and 3 digits, plus the client file's extension. Day 5 at 09:07:03.042 with "x.jpg"
            // gives "05090703042.jpg". Two uploads in the same millisecond get the same name.
            string NewName = System.DateTime.Now.Day.ToString().PadLeft(2, '0') + System.DateTime.Now.Hour.ToString().PadLeft(2, '0') + System.DateTime.Now.Minute.ToString().PadLeft(2, '0') + System.DateTime.Now.Second.ToString().PadLeft(2, '0') + System.DateTime.Now.Millisecond.ToString().PadLeft(3, '0') + System.IO.Path.GetExtension(Path);
            // TabName becomes a folder name, so any path segment equal to ".." is refused. The
            // ArgumentException reaches the constructor's catch, and its message becomes the
            // reply.
            if (Array.IndexOf(HttpContext.Current.Request["TabName"].ToString().Split('\\', '/'), "..") >= 0) throw new ArgumentException("TabName");
            // The disk folder is S_Path, then TabName, then the day folder. CreateDirectory builds
            // every missing level.
            string folder = System.IO.Path.Combine(ADD_NewPath, HttpContext.Current.Request["TabName"].ToString(), NePath);
            if (!System.IO.Directory.Exists(folder))
                System.IO.Directory.CreateDirectory(folder);
            // 上传组件把文件随请求送来，存入服务器目录
            if (HttpContext.Current.Request.Files.Count > 0)
                HttpContext.Current.Request.Files[0].SaveAs(System.IO.Path.Combine(folder, NewName));
            // After backslashes become slashes, only the part of S_Path from "Upload/" onward is
            // kept, so "...\Upload\img\" becomes "Upload/img/". An S_Path without "Upload/" makes
            // IndexOf return -1 and Substring throw. TabName is appended directly, so S_Path needs
            // a trailing separator.
            string ADDURL = ADD_NewPath.Replace("\\", "/").Substring(ADD_NewPath.Replace("\\", "/").IndexOf("Upload/"));
            string RealPath = ADDURL + HttpContext.Current.Request["TabName"].ToString() + "\\" + NePath + "\\" + NewName;
            // All backslashes become slashes, giving a result such as "Upload/img/TabName/<day
            // folder>/05090703042.jpg".
            RealPath = RealPath.Replace("\\", "/");
            return RealPath;
        }
    }
}
