/*
 * Backs a picture upload dialog. On submit, DisponPic calls GetPicPath, which checks the
 * extension, saves the file under the current picture server's folder, and sets Serve and Path.
 * DisponPic then records an attachment row and returns its id. btadd_Click removes the replaced
 * picture through deletepic when hdpicid names one, then hands the server URL plus path, a "$" and
 * the new id to the opening window through window.returnValue before closing the dialog.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DRALEVIA.Core;

using DRALEVIA.Model;
using DRALEVIA.Business;
using DRALEVIA.Web.BasePage;


public partial class xymanage_basic_PicUpload : ManagePage
{
    /// <summary>
    /// Path and Serve are set only inside DisponPic and GetPicPath, so they are empty until an
    /// upload has run in the same request.
    /// </summary>
    private string path;
    private string serve;
    /// <summary>
    /// Receives the new attachment id from Attachment.Insert.
    /// </summary>
    long pcid;
    string dd;

    public string Path
    {
        get { return this.path; }
        set { this.path = value; }
    }

    public string Serve
    {
        get { return this.serve; }
        set { this.serve = value; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // An expiry in the past plus Expires = 0 keep the browser from reusing a cached copy of
        // the dialog.
        Response.Buffer = true;      
        Response.ExpiresAbsolute = System.DateTime.Now.AddSeconds(-1);
        Response.Expires = 0;
        if (!IsPostBack)
        {

            this.btadd.Attributes.Add("onclick", "javascript:return addinput();");
        }

    }
    protected void btadd_Click(object sender, EventArgs e)
    {
        // hdpicid holds the id of the picture being replaced, 0 when there is none.
        // Convert.ToInt64 throws if it is empty.
        long picid = Convert.ToInt64(this.hdpicid.Value);
        // DisponPic must run before the scripts below are built because it fills Serve and Path. A
        // failed insert yields -1, which is still sent back after the "$".
        long gotpic = this.DisponPic();

        

        // Both branches return the same value. The else branch first removes the replaced picture,
        // and it is reached only when GetPicPath did not throw.
        if (picid == 0)
        {
            //返回图片虚拟路径和id.
            ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>window.returnValue='" + Serve.Replace("\\", "/")+this.Path + "$" + gotpic.ToString() + "';window.close();</script>");
        }
        else
        {
            //删除旧图.
            this.deletepic(picid);
            ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>window.returnValue='" + Serve.Replace("\\", "/") + this.Path + "$" + gotpic.ToString() + "';window.close();</script>");
        }
    }
    //删除原有的图片
    /// <summary>
    /// 删除原有的图片
    /// </summary>
    /// <param name="picid">图片ID</param>
    private void deletepic(long picid)
    {
        Attachment attach = new Attachment();
        AttachmentInfo attinfo = attach.GetItem(picid);

        // The stored path is taken relative to the application root. A missing file is skipped,
        // and the attachment row is deleted even when no record was found.
        if (attinfo != null)
        if (System.IO.File.Exists(Server.MapPath("~/") + attinfo.At_Path))
        {
            System.IO.File.Delete(Server.MapPath("~/") + attinfo.At_Path);

        }

        int i = attach.Delete(picid);
        if (i<0)
        {
            ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>原有图片文件信息删除失败,请手动删除.</script>");
        }
    }


    /// <summary>
    /// 上传图片
    /// </summary>
    /// <returns>返回图片ID，失败返回-1</returns>
    private long DisponPic()
    {
        Server serv = new Server();
        // GetPicPath both saves the file and returns its path, so the attachment record below is
        // built only after the file is on disk.
        this.dd = this.GetPicPath(serv.GetCurrentServerID());


        AttachmentInfo attinf = new AttachmentInfo();
        attinf.DescTabID = 0;
        attinf.DescTabName = "b_WebInfo";
        attinf.At_Index = 1;
        attinf.At_Path = this.dd;
        this.Path = attinf.At_Path;


        string picname = FileUpload.Value.ToString().Trim();
        // The type is everything after the last dot of the client file name. With no dot, the
        // whole name is used.
        string piclype = picname.Substring(picname.LastIndexOf(".") + 1);

        attinf.At_FileFormat = piclype;
        attinf.At_FileType = "image";
        attinf.At_Remark = "";
        attinf.At_PulishDate = System.DateTime.Now;
        attinf.S_ID = serv.GetCurrentServerID();
        Attachment attach = new Attachment();
        int d = attach.Insert(attinf, out pcid);


        if (d >= 0)
        {
            return pcid;
        }
        else
        {
            return -1;
        }

    }

    /// <summary>
    /// 保存上传的图片.
    /// </summary>
    /// <param name="serid">图片服务器的ID.</param>
    /// <returns>返回图片虚拟路径.</returns>
    private string GetPicPath(int serid)
    {
       
        string fname = FileUpload.PostedFile.FileName;
        string serfix = fname.Substring(fname.LastIndexOf(".") + 1);
        string[] allowedfix = { "jpg", "jpeg", "gif", "png", "bmp" };
        // Only these five extensions pass, compared case-insensitively. Anything else throws
        // ArgumentException before a directory or file is touched.
        if (Array.IndexOf(allowedfix, serfix.ToLowerInvariant()) < 0)
        {
            throw new ArgumentException("不支持的图片格式.");
        }




        Server pser = new Server();
        ServerInfo pserInfo = new ServerInfo();
        pserInfo = pser.GetItem(serid);
        string serpath = "";
       
        this.Serve = pserInfo.S_URL.ToString();
        serpath = pserInfo.S_Path.ToString();
        string yy, mm, dd, hh, minutes, ss;
        yy = DateTime.Now.Year.ToString();
        mm = DateTime.Now.Month.ToString();
        dd = DateTime.Now.Day.ToString();
        if (mm.Length == 2)
        {
            mm = mm.ToString();
        }
        else
        {
            mm = "0" + mm.ToString();
        }
        if (dd.Length == 2)
        {
            dd = dd.ToString();
        }
        else
        {
            dd = "0" + dd.ToString();
        }
        // Month and day are zero-padded, giving a year-MM-dd folder such as one ending in
        // "-03-07".
        string urlpathengher = yy.ToString() + "-" + mm.ToString() + "-" + dd.ToString();//根据系统日期生成一级目录，规则为 年-月-日

        dd = DateTime.Now.Day.ToString().PadLeft(2, '0');
        hh = DateTime.Now.Hour.ToString().PadLeft(2, '0');
        minutes = DateTime.Now.Minute.ToString().PadLeft(2, '0');
        ss = DateTime.Now.Second.ToString().PadLeft(2, '0');
        string dname = DateTime.Now.Millisecond.ToString().PadLeft(3, '0');
        // The name joins day, hour, minute, second and milliseconds, each padded. On day 7 at
        // 14:05:09.042 this gives "07140509042", plus the extension.
        string name = dd + hh + minutes + ss + dname;
        string picname = name + "." + serfix;
        if (!System.IO.Directory.Exists(serpath + "WebInfo\\" + urlpathengher))//判断一级目录是否存在,如果不存在则创建该目录
        {
            System.IO.Directory.CreateDirectory(serpath + "WebInfo\\" + urlpathengher);
        }
        string filepath = serpath + "WebInfo\\" + urlpathengher + "\\" + picname; //服务器物理路径
      
        string relativPath = (serpath + "WebInfo\\" + urlpathengher + "\\" + picname).Replace("\\", "/"); //页面显示的虚拟路径
        // Keeps the part from "Upload/" onward, so the server's S_Path must contain an Upload
        // folder, or IndexOf returns -1 and Substring throws.
        relativPath = relativPath.Substring(relativPath.IndexOf("Upload/"));
        FileUpload.PostedFile.SaveAs(filepath);
       
        return relativPath;
    
    }
}
