/*
 * Receives an image upload from an editor frame, saves it, records it as an attachment and hands
 * its URL back to the parent page. Page_Load reads the file name and image attributes from the
 * form, and goes on only when the name maps to an image MIME type. GetPicPath saves the posted
 * "fileData" file on the current server and returns its relative path. It also sets ImageURL,
 * which Page_Load later joins with the path. After the attachment insert succeeds, a script calls
 * parent.draleviaInsertImage with the URL and the width, height and border values.
 */
using System;
using System.Web;
using DRALEVIA.Web.BasePage;
using DRALEVIA.Core;


public partial class xymanage_news_upload : ManagePage
{
    #region 属性


    private string _fileName;

    public string FileName
    {
        get { return _fileName; }
        set { _fileName = value; }
    }
    private string _imgwidth;

    public string ImgWidth
    {
        get { return _imgwidth; }
        set { _imgwidth = value; }
    }

    private string _imgheight;

    public string ImgHeight
    {
        get { return _imgheight; }
        set { _imgheight = value; }
    }
    private string _imgborder;

    public string ImgBorder
    {
        get { return _imgborder; }
        set { _imgborder = value; }
    }
    private string _imagepath;

    public string ImagePath
    {
        get { return _imagepath; }
        set { _imagepath = value; }
    }
    private string _imageurl;

    public string ImageURL
    {
        get { return _imageurl; }
        set { _imageurl = value; }
    }
    private string _path;

    public string Path
    {
        get { return _path; }
        set { _path = value; }
    }
    #endregion
    #region 事件代码

    /// <summary>
    /// 
    /// 页初始化事件
    /// 
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {

        long intnumber = 0;
        if (Request.Form["fileName"] != null)
        {
            FileName = Request.Form["fileName"].ToString();
        }
        if (Request.Form["imgWidth"] != null)
        {
            ImgWidth = Request.Form["imgWidth"].ToString();
        }
        if (Request.Form["imgHeight"] != null)
        {
            ImgHeight = Request.Form["imgHeight"].ToString();
        }
        if (Request.Form["imgBorder"] != null)
        {
            ImgBorder = Request.Form["imgBorder"].ToString();
        }
        // The MIME type is judged from the file name's extension alone.
        if (FileName != null && IsImageFile(FileName))
        {
            //获取服务器
            DRALEVIA.Business.Server bll = new DRALEVIA.Business.Server();
            // GetPicPath has to run first: it saves the file and sets ImageURL, which is read
            // further down.
            ImagePath = GetPicPath(bll.GetCurrentServerID());
            DRALEVIA.Business.Attachment bllatt = new DRALEVIA.Business.Attachment();
            DRALEVIA.Model.AttachmentInfo modelatt = new DRALEVIA.Model.AttachmentInfo();

            //保存原始图片
            modelatt.DescTabID = 0;
            modelatt.DescTabName = "n_News";
            modelatt.At_Index = 1;
            // ImagePath from GetPicPath already starts at "Upload/", so this keeps the whole
            // relative path.
            modelatt.At_Path = ImagePath.Substring(ImagePath.IndexOf("Upload/"));
            string nn = FileName;
            string nn1 = nn.Substring(nn.LastIndexOf(".") + 1);
            modelatt.At_FileFormat = nn1;
            modelatt.At_FileType = "image";
            modelatt.At_Remark = "";
            modelatt.At_PulishDate = DateTime.Now;
            modelatt.S_ID = bll.GetCurrentServerID(); ;
            // The file is already on disk by this point; a failed insert only means no script is
            // sent back.
            int result2 = bllatt.Insert(modelatt, out intnumber);
            if (result2 > 0)
            {
                Path = ImageURL.Replace("\\", "/") + modelatt.At_Path;
                // Each argument is JavaScript-string encoded before it goes into the quoted call.
                ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script type=\"text/javascript\">parent.draleviaInsertImage('" + HttpUtility.JavaScriptStringEncode(Path) + "','" + HttpUtility.JavaScriptStringEncode(ImgWidth) + "','" + HttpUtility.JavaScriptStringEncode(ImgHeight) + "','" + HttpUtility.JavaScriptStringEncode(ImgBorder) + "')</script>");
            }
        }

    }

    private static bool IsImageFile(string fileName)
    {
        // Case-insensitive prefix test on the MIME type mapped from the name, e.g. "a.JPG" maps to
        // "image/jpeg".
        return MimeMapping.GetMimeMapping(fileName).StartsWith("image/", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// 
    /// 获取图片的路径
    /// 
    /// </summary>
    ///<param name="sid">服务器编号</param>
    /// <returns>保存图片的相对路径</returns>
    private string GetPicPath(int sid)
    {
        string nn = FileName;
        // Text after the last dot becomes the stored extension; a name with no dot keeps the whole
        // name.
        string nn1 = nn.Substring(nn.LastIndexOf(".") + 1);


        DRALEVIA.Business.Server sbll = new DRALEVIA.Business.Server();
        DRALEVIA.Model.ServerInfo smodel = new DRALEVIA.Model.ServerInfo();
        smodel = sbll.GetItem(sid);
        string fPath = string.Empty;
        ImageURL = smodel.S_URL.ToString();

        fPath = smodel.S_Path.ToString();

        string s_year;
        string s_month;
        string s_day;
        string NNN;
        string fname;
        string path, fl_path1;
        s_year = DateTime.Now.Year.ToString();
        s_month = DateTime.Now.Month.ToString();
        s_day = DateTime.Now.Day.ToString();
        // Pads one-digit months and days with a zero, e.g. month 3 and day 5 give "-03-05" in the
        // folder name.
        if (s_month.Length == 2)
        {
            s_month = s_month.ToString();
        }
        else
        {
            s_month = "0" + s_month.ToString();
        }
        if (s_day.Length == 2)
        {
            s_day = s_day.ToString();
        }
        else
        {
            s_day = "0" + s_day.ToString();
        }
        string S_ID = s_year.ToString() + "-" + s_month.ToString() + "-" + s_day.ToString();

        // The file name is day, hour, minute, second and millisecond, each zero-padded; e.g.
        // 09:07:03.045 on day 5 gives "05090703045".
        string[] CreatespFile_ID = new string[5];
        CreatespFile_ID[0] = DateTime.Now.Day.ToString().PadLeft(2, '0');
        CreatespFile_ID[1] = DateTime.Now.Hour.ToString().PadLeft(2, '0');
        CreatespFile_ID[2] = DateTime.Now.Minute.ToString().PadLeft(2, '0');
        CreatespFile_ID[3] = DateTime.Now.Second.ToString().PadLeft(2, '0');
        CreatespFile_ID[4] = DateTime.Now.Millisecond.ToString().PadLeft(3, '0');


        NNN = string.Concat(CreatespFile_ID);


        fname = NNN + "." + nn1;

        // Creates the n_News date folder under the server path on first use that day.
        if (!System.IO.Directory.Exists(fPath + "\\n_News\\" + S_ID))
        {
            System.IO.Directory.CreateDirectory(fPath + "\\n_News\\" + S_ID);
        }
        path = fPath + "\\n_News\\" + S_ID + "\\" + fname;


        fPath = fPath.Replace('/', '\\');
        // Cuts the physical path from "Upload\" onward; if the server path has no "Upload\",
        // IndexOf gives -1 and Substring throws.
        fl_path1 = fPath.Substring(fPath.IndexOf("Upload\\")) + "n_News\\" + S_ID + "\\" + fname;
        fl_path1 = fl_path1.Replace("\\", "/");
        // The posted "fileData" file is written before the path is returned and before any
        // database record exists.
        Request.Files["fileData"].SaveAs(path);
        //返回真实路径地址


        return fl_path1;
    }
    #endregion
}
