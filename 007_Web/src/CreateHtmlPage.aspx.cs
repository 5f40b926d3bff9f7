/*
 * Renders the site's dynamic pages into static files on disk and records each file's location,
 * driven by the type, strWhere and del query values of one admin request. Page_Load either builds
 * a single section index page or calls a batch method. A batch method selects rows with a filter
 * built from strWhere and picks each row's output name: it keeps the stored name when that name's
 * extension matches the configured static suffix, and otherwise takes a fresh timestamp from
 * strFileName. It then hands Function.CreateHTMLPage a folder, a base path, the row's dynamic URL
 * and the file name, and writes the new relative path back to the row. With del=true the batch
 * methods remove the stored files and clear the path columns instead, and every request ends with
 * one short Chinese status message.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using DRALEVIA.Core;
using DRALEVIA.Web.BasePage;
using System.Text.RegularExpressions;
using DRALEVIA.Configuration;
using System.IO;
using DRALEVIA.Model;

public partial class xymanage_HtmlPageManage_CreateHtmlPage : ManagePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Called first, with the key b_HTMLPageSet, so the base page's user check runs before any
        // file or row is touched.
        CheckUserState("b_HTMLPageSet");

        // An absolute expiry one second in the past, Expires of zero and no-cache make each
        // generation request reach the server instead of returning an earlier status message from
        // a cache.
        Response.Buffer = true;
        Response.ExpiresAbsolute = DateTime.Now.AddSeconds(-1);
        Response.Expires = 0;
        Response.CacheControl = "no-cache";

        // An empty type does nothing and leaves the response body empty.
        if (XYRequest.GetQueryString("type") != "")
        {
            switch (XYRequest.GetQueryString("type"))
            {
                case "index":
                    Index();
                    break;
                case "brand":
                    // The batch branch depends only on whether strWhere is present in the query. A
                    // request with "strWhere=" and no value still takes it, and the batch method
                    // then treats the empty filter as "all rows".
                    if (Request.QueryString["strWhere"] != null)
                    {
                        AllBrand(XYRequest.GetQueryString("strWhere"));
                    }
                    else
                    {
                        Brand();
                    }
                    break;
                case "job":
                    if (Request.QueryString["strWhere"] != null)
                    {
                        AllEngage(XYRequest.GetQueryString("strWhere"));
                    }
                    else
                    {
                        Engage();
                    }
                    break;
                case "company":
                    if (Request.QueryString["strWhere"] != null)
                    {
                        AllCorporation(XYRequest.GetQueryString("strWhere"));
                    }
                    else
                    {
                        Corporation();
                    }
                    break;
                case "news":
                    if (Request.QueryString["strWhere"] != null)
                    {
                        AllNews(XYRequest.GetQueryString("strWhere"));
                    }
                    else
                    {
                        News();
                    }
                    break;
                // News categories have no single-page branch: the category pager always runs, and
                // an empty strWhere regenerates every category.
                case "newstype":
                    NewsType(XYRequest.GetQueryString("strWhere"));
                    break;
                // Any other type is taken as a module name. AllModule only maps offer, machining,
                // investment, service and exhibition to tables, so any other name reaches it with
                // an empty table name.
                default:
                    if (Request.QueryString["strWhere"] != null)
                    {
                        AllModule(XYRequest.GetQueryString("strWhere"), XYRequest.GetQueryString("type"));
                    }
                    else
                    {
                        moduleindex(XYRequest.GetQueryString("type"));
                    }
                    break;
            }
        }
    }

    private void Index()
    {
        // An empty folder and the strMapPath base place the file at the top level. With WebSuffix
        // "aspx" and StaticPageSuffix "html", the source is WebDomain + "index.aspx" and the
        // output is "index.html".
        bool IsSucceed = Function.CreateHTMLPage("",strMapPath, webInfo.WebDomain + "index." + webInfo.WebSuffix, "index." + webInfo.StaticPageSuffix);
        if (IsSucceed)
        {
            Response.Write("生成成功！");
        }
        else
        {
            Response.Write("生成失败！");
        }
    }

    private void moduleindex(string module)
    {
        // The folder passed is the raw module name, but the source URL uses the module's SEName
        // from moduleConfig. For module "offer" with SEName "supply", the URL is WebDomain +
        // "supply/index.<WebSuffix>" and the folder argument is "offer".
        bool IsSucceed = Function.CreateHTMLPage(module,strMapPath, webInfo.WebDomain + moduleConfig.GetItem(module).SEName + "/index." + webInfo.WebSuffix, "index." + webInfo.StaticPageSuffix);
        if (IsSucceed)
        {
            Response.Write("生成成功！");
        }
        else
        {
            Response.Write("生成失败！");
        }
    }

    private void Brand()
    {
        // Same pattern as Index, with a fixed "brand" folder and the brand section's index page as
        // the source.
        bool IsSucceed = Function.CreateHTMLPage("brand",strMapPath, webInfo.WebDomain + "brand/index." + webInfo.WebSuffix, "index." + webInfo.StaticPageSuffix);
        if (IsSucceed)
        {
            Response.Write("生成成功！");
        }
        else
        {
            Response.Write("生成失败！");
        }
    }

    private void Engage()
    {
        // The job section's index page, folder "job".
        bool IsSucceed = Function.CreateHTMLPage("job",strMapPath, webInfo.WebDomain + "job/index." + webInfo.WebSuffix, "index." + webInfo.StaticPageSuffix);
        if (IsSucceed)
        {
            Response.Write("生成成功！");
        }
        else
        {
            Response.Write("生成失败！");
        }
    }

    private void Corporation()
    {
        // The company section's index page, folder "company".
        bool IsSucceed = Function.CreateHTMLPage("company",strMapPath, webInfo.WebDomain + "company/index." + webInfo.WebSuffix, "index." + webInfo.StaticPageSuffix);
        if (IsSucceed)
        {
            Response.Write("生成成功！");
        }
        else
        {
            Response.Write("生成失败！");
        }
    }

    private void News()
    {
        // The news section's index page, folder "news". Category pages are built by NewsType
        // instead.
        bool IsSucceed = Function.CreateHTMLPage("news",strMapPath, webInfo.WebDomain + "news/index." + webInfo.WebSuffix, "index." + webInfo.StaticPageSuffix);
        if (IsSucceed)
        {
            Response.Write("生成成功！");
        }
        else
        {
            Response.Write("生成失败！");
        }
    }


    /// <summary>
    /// 虚拟物理相对路径
    /// </summary>
    private string strMapPath
    {
        get
        {
            // Resolved relative to this page's own location, two folders up. Only Index and the
            // single-section index methods use it as the base.
            return Page.Server.MapPath("../../");
        }
    }

    /// <summary>
    /// 物理绝对路径
    /// </summary>
    private string strSavePath
    {
        get
        {
            // The physical folder of the site root. Batch generation, old-file removal and
            // DeleteFile all join the stored relative paths onto it.
            return Page.Server.MapPath("/");
        }
    }

    private string strFileName
    {
        get
        {
            // Reads the clock on every access, so each use of the property gives a new name. The
            // name is the year, then month and day zero-padded to two digits, then hours and
            // minutes, then seconds padded to two digits, then milliseconds padded to three.
            DateTime dt = DateTime.Now;
            StringBuilder sb = new StringBuilder();
            sb.Append(dt.Year.ToString());
            // Month 3 becomes "03" and month 11 stays "11", so every name has the same width and
            // sorts by time.
            if (dt.Month < 10)
            {
                sb.Append("0");
                sb.Append(dt.Month.ToString());
            }
            else
            {
                sb.Append(dt.Month.ToString());
            }

            if (dt.Day < 10)
            {
                sb.Append("0");
                sb.Append(dt.Day.ToString());
            }
            else
            {
                sb.Append(dt.Day.ToString());
                
            }
            // "HHmm" is the 24-hour clock, so 9 pm gives "21" and the hour and minute are already
            // two digits each.
            sb.Append(dt.ToString("HHmm"));
            if (dt.Second < 10)
            {
                sb.Append("0");
                sb.Append(dt.Second.ToString());
            }
            else
            {
                sb.Append(dt.Second.ToString());
              
            }
            // Milliseconds are padded to three digits: 7 becomes "007", 45 becomes "045" and 450
            // stays "450". With a four-digit year the name is 17 digits long.
            if (dt.Millisecond < 100)
            {
                if (dt.Millisecond < 10)
                {
                    sb.Append("00");
                }
                else
                {
                    sb.Append("0");
                }
                sb.Append(dt.Millisecond.ToString());
            }
            else
            {
                sb.Append(dt.Millisecond.ToString());    
            }
            return sb.ToString();
        }
    }

    private void AllModule(string str, string type)
    {
        //读取生成文件
        string ids = "";
        // Receives each row's dynamic source URL, which the type switch below builds.
        string url = "";
        string tableName = "";
        // Selects the table for the five known module types. For any other type the name stays
        // empty and GetDataTable gets no table.
        switch (type)
        {
            case "offer":
                tableName = "i_supply";
                break;
            case "machining":
                tableName = "i_Demand";
                break;
            case "investment":
                tableName = "i_InviteBusinessmanInfo";
                break;
            case "service":
                tableName = "i_ServiceInfo";
                break;
            case "exhibition":
                tableName = "i_ShowInfo";
                break;
        }

        string strWhere = "";
        // An empty filter selects every row through the always-true " where 1=1 " condition.
        if (str == "")
        {
            strWhere = " where 1=1 ";
        }
        else
        {
            // The filter has the form "<condition>$<category id>". The first part is appended
            // after the module's date column, with each '|' turned into a single quote. The second
            // part is re-rendered through MyConvert.GetInt32 so that only the integer it yields
            // reaches the SQL text.
            string[] c = str.Split('$');
            if (c.Length > 1 && c[1] != "") c[1] = MyConvert.GetInt32(c[1]).ToString();
            if (c[0] != "")
            {
                switch (type)
                {
                    case "offer":
                        // For example, ">=|X|$12" with type offer becomes " where  SD_PublishDate
                        // >='X' and PT_ID=12".
                        strWhere = " where  SD_PublishDate " + c[0].Replace("|", "'");
                        if (c[1] != "")
                        {
                            strWhere += " and PT_ID=" + c[1];
                        }
                        break;
                    case "machining":
                        strWhere = " where  SD_PublishDate " + c[0].Replace("|", "'");
                        if (c[1] != "")
                        {
                            strWhere += " and MT_ID=" + c[1];
                        }
                        break;
                    case "investment":
                        strWhere = " where  IBI_PublishDate " + c[0].Replace("|", "'");
                        if (c[1] != "")
                        {
                            strWhere += " and IT_ID=" + c[1];
                        }
                        break;
                    case "service":
                        strWhere = " where  S_AddTime " + c[0].Replace("|", "'");
                        if (c[1] != "")
                        {
                            strWhere += " and ST_ID=" + c[1];
                        }
                        break;
                    case "exhibition":
                        strWhere = " where  SHI_AddTime " + c[0].Replace("|", "'");
                        if (c[1] != "")
                        {
                            strWhere += " and SHT_ID=" + c[1];
                        }
                        break;
                }
            }
            else if (c[1] != "")
            {                
                // With no date part but a category id, only the module's own category column is
                // tested. For "$12" with type service this gives " where ST_ID=12".
                switch (type)
                {
                    case "offer":
                        strWhere = " where PT_ID=" + c[1];
                        break;
                    case "machining":
                        strWhere = " where MT_ID=" + c[1];
                        break;
                    case "investment":
                        strWhere = " where IT_ID=" + c[1];
                        break;
                    case "service":
                        strWhere = " where ST_ID=" + c[1];
                        break;
                    case "exhibition":
                        strWhere = " where SHT_ID=" + c[1];
                        break;
                }
            }
        }

        // Counts the rows whose page could not be rendered; the closing message subtracts this
        // count from the row total.
        int Errcout = 0;
        DataTable dt = Function.GetDataTable(strWhere, "", tableName);

        bool Del;
        string FileName;
        string FileSuffix;
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            // Del starts true, meaning "use a new timestamp name and store it". It only turns
            // false when the row already has a reusable file name of the right extension.
            Del = true;
            FileName = "";
            FileSuffix = "";
            // Stays empty for any type outside the five cases. In that case the create call below
            // would index an empty array.
            string[] file = new string[0];
            switch (type)
            {
                case "offer":
                    // The stored value has the form "folder/name.ext". The part after the first
                    // '/' is split on '.'. If the extension equals StaticPageSuffix, the base name
                    // is kept: "supply/abc.html" with suffix "html" gives "abc", and Del becomes
                    // false. Any value that cannot be split this way throws into the empty catch,
                    // so Del stays true and a new name is used.
                    if (dt.Rows[i]["SD_HTMLPage"].ToString() != "")
                    {
                        try
                        {
                            FileName = dt.Rows[i]["SD_HTMLPage"].ToString().Split('/')[1].ToString();
                            FileSuffix = FileName.Split('.')[1].ToString();
                            FileName = FileName.Split('.')[0].ToString();
                            if (FileSuffix == webInfo.StaticPageSuffix)
                            {
                                Del = false;
                            }
                        }
                        catch { }
                        // Removes the old file whenever a path is stored, whether or not the name
                        // is kept. Regeneration therefore always replaces the file rather than
                        // writing beside a stale copy.
                        Function.DeleteByFile(strSavePath + dt.Rows[i]["SD_HTMLPage"].ToString());
                    }
                    // A reused name keeps the row's existing path column valid, so the database
                    // update after rendering is skipped for it.
                    if (!Del)
                    {
                        file = new string[] { moduleConfig.GetItem("offer").SEName, FileName + "." + webInfo.StaticPageSuffix };
                    }
                    else
                    {
                        file = new string[] { moduleConfig.GetItem("offer").SEName, strFileName + "." + webInfo.StaticPageSuffix };
                    }

                    FileName = file[0] + "/" + file[1];//生成html路径
                    // The dynamic source page name comes from the module's GetInfoType for the
                    // row's SD_Flag value. The flag and the row id are passed in the query so that
                    // page can render this single record.
                    url = webInfo.WebDomain + "search/" + moduleConfig.GetItem(type).GetInfoType(MyConvert.GetInt32(dt.Rows[i]["SD_Flag"].ToString())) + "." + webInfo.WebSuffix + "?flag=offer&infoid=" + dt.Rows[i]["SD_ID"].ToString();
                    break;

                case "machining":
                    if (dt.Rows[i]["SD_HTMLPage"].ToString() != "")
                    {
                        try
                        {
                            FileName = dt.Rows[i]["SD_HTMLPage"].ToString().Split('/')[1].ToString();
                            FileSuffix = FileName.Split('.')[1].ToString();
                            FileName = FileName.Split('.')[0].ToString();
                            if (FileSuffix == webInfo.StaticPageSuffix)
                            {
                                Del = false;
                            }
                        }
                        catch { }
                        Function.DeleteByFile(strSavePath + dt.Rows[i]["SD_HTMLPage"].ToString());
                    }
                    if (!Del)
                    {
                        file = new string[] { moduleConfig.GetItem("machining").SEName, FileName + "." + webInfo.StaticPageSuffix };
                    }
                    else
                    {
                        file = new string[] { moduleConfig.GetItem("machining").SEName, strFileName + "." + webInfo.StaticPageSuffix };
                    }

                    FileName = file[0] + "/" + file[1];//生成html路径
                    url = webInfo.WebDomain + "search/" + moduleConfig.GetItem(type).GetInfoType(MyConvert.GetInt32(dt.Rows[i]["SD_Flag"].ToString())) + "." + webInfo.WebSuffix + "?flag=machining&infoid=" + dt.Rows[i]["SD_ID"].ToString();
                    break;

                case "investment":
                    if (dt.Rows[i]["IBI_HTMLPage"].ToString() != "")
                    {
                        try
                        {
                            FileName = dt.Rows[i]["IBI_HTMLPage"].ToString().Split('/')[1].ToString();
                            FileSuffix = FileName.Split('.')[1].ToString();
                            FileName = FileName.Split('.')[0].ToString();
                            if (FileSuffix == webInfo.StaticPageSuffix)
                            {
                                Del = false;
                            }
                        }
                        catch { }
                        Function.DeleteByFile(strSavePath + dt.Rows[i]["IBI_HTMLPage"].ToString());
                    }
                    if (!Del)
                    {
                        file = new string[] { moduleConfig.GetItem("investment").SEName, FileName + "." + webInfo.StaticPageSuffix };
                    }
                    else
                    {
                        file = new string[] { moduleConfig.GetItem("investment").SEName, strFileName + "." + webInfo.StaticPageSuffix };
                    }

                    FileName = file[0] + "/" + file[1];//生成html路径
                    url = webInfo.WebDomain + "search/" + moduleConfig.GetItem(type).GetInfoType(MyConvert.GetInt32(dt.Rows[i]["IBI_Sign"].ToString())) + "." + webInfo.WebSuffix + "?flag=investment&infoid=" + dt.Rows[i]["IBI_ID"].ToString();
                    break;

                case "service":
                    if (dt.Rows[i]["S_HTMLPage"].ToString() != "")
                    {
                        try
                        {
                            FileName = dt.Rows[i]["S_HTMLPage"].ToString().Split('/')[1].ToString();
                            FileSuffix = FileName.Split('.')[1].ToString();
                            FileName = FileName.Split('.')[0].ToString();
                            if (FileSuffix == webInfo.StaticPageSuffix)
                            {
                                Del = false;
                            }
                        }
                        catch { }
                        Function.DeleteByFile(strSavePath + dt.Rows[i]["S_HTMLPage"].ToString());
                    }
                    if (!Del)
                    {
                        file = new string[] { moduleConfig.GetItem("service").SEName, FileName + "." + webInfo.StaticPageSuffix };
                    }
                    else
                    {
                        file = new string[] { moduleConfig.GetItem("service").SEName, strFileName + "." + webInfo.StaticPageSuffix };
                    }

                    FileName = file[0] + "/" + file[1];//生成html路径
                    url = webInfo.WebDomain + "search/" + moduleConfig.GetItem(type).GetInfoType(MyConvert.GetInt32(dt.Rows[i]["S_Flag"].ToString())) + "." + webInfo.WebSuffix + "?flag=service&infoid=" + dt.Rows[i]["S_ID"].ToString();
                    break;

                case "exhibition":
                    if (dt.Rows[i]["SHI_HtmlPage"].ToString() != "")
                    {
                        try
                        {
                            FileName = dt.Rows[i]["SHI_HtmlPage"].ToString().Split('/')[1].ToString();
                            FileSuffix = FileName.Split('.')[1].ToString();
                            FileName = FileName.Split('.')[0].ToString();
                            if (FileSuffix == webInfo.StaticPageSuffix)
                            {
                                Del = false;
                            }
                        }
                        catch { }
                        Function.DeleteByFile(strSavePath + dt.Rows[i]["SHI_HtmlPage"].ToString());
                    }
                    if (!Del)
                    {
                        file = new string[] { moduleConfig.GetItem("exhibition").SEName, FileName + "." + webInfo.StaticPageSuffix };
                    }
                    else
                    {
                        file = new string[] { moduleConfig.GetItem("exhibition").SEName, strFileName + "." + webInfo.StaticPageSuffix };
                    }

                    FileName = file[0] + "/" + file[1];//生成html路径
                    // Exhibition rows use one fixed detail page instead of a flag-dependent search
                    // page.
                    url = webInfo.WebDomain + "exhibition/info." + webInfo.WebSuffix + "?infoid=" + dt.Rows[i]["SHI_ID"].ToString();
                    break;
            }

            // In delete mode the naming work above has no effect. DeleteFile removes the stored
            // file, if still present, and clears the row's path column.
            if ("true" == XYRequest.GetQueryString("del"))
            {
                switch (type)
                {
                    case "offer":
                        DeleteFile(dt.Rows[i], "SD_HTMLPage", "SD_ID", "i_Supply");
                        break;
                    case "machining":
                        DeleteFile(dt.Rows[i], "SD_HTMLPage", "SD_ID", "i_Demand");
                        break;
                    case "investment":
                        DeleteFile(dt.Rows[i], "IBI_HTMLPage", "IBI_ID", "i_InviteBusinessmanInfo");
                        break;
                    case "service":
                        DeleteFile(dt.Rows[i], "S_HTMLPage", "S_ID", "i_ServiceInfo");
                        break;
                    case "exhibition":
                        DeleteFile(dt.Rows[i], "SHI_HTMLPage", "SHI_ID", "i_ShowInfo");
                        break;
                }
            }
            else
            {
                // The folder is the module's SEName and the base is the site root. The file name
                // is either the reused name or the fresh timestamp.
                bool IsSucceed = Function.CreateHTMLPage(file[0], strSavePath, url, file[1]);
                // This pause, and the one at the end of the loop, put time between successive
                // rows. Each row without a reusable name reads a new millisecond-resolution
                // timestamp from strFileName.
                System.Threading.Thread.Sleep(10);
                if (IsSucceed)
                {
                    switch (type)
                    {
                        case "offer":
                            // Only a newly named file needs its relative path
                            // ("<SEName>/<timestamp>.<suffix>") written back. Otherwise the row
                            // would keep pointing at the file that was just removed.
                            if (Del)
                            {
                                Function.UpdateColumuByWhere("SD_HTMLPage", FileName, " where SD_ID=" + dt.Rows[i]["SD_ID"].ToString(), "i_Supply");
                            }
                            break;

                        case "machining":
                            if (Del)
                            {
                                Function.UpdateColumuByWhere("SD_HTMLPage", FileName, " where SD_ID=" + dt.Rows[i]["SD_ID"].ToString(), "i_Demand");
                            }
                            break;

                        case "investment":
                            if (Del)
                            {
                                Function.UpdateColumuByWhere("IBI_HTMLPage", FileName, " where IBI_ID=" + dt.Rows[i]["IBI_ID"].ToString(), "i_InviteBusinessmanInfo");
                            }
                            break;

                        case "service":
                            if (Del)
                            {
                                Function.UpdateColumuByWhere("S_HTMLPage", FileName, " where S_ID=" + dt.Rows[i]["S_ID"].ToString(), "i_ServiceInfo");
                            }
                            break;

                        case "exhibition":
                            if (Del)
                            {
                                Function.UpdateColumuByWhere("SHI_HTMLPage", FileName, " where SHI_ID=" + dt.Rows[i]["SHI_ID"].ToString(), "i_ShowInfo");
                            }
                            break;
                    }
                }
                else
                {
                    // Appends the row's first column to a comma-prefixed list and counts the
                    // failure. Failed rows keep their old path column unchanged.
                    ids += "," + dt.Rows[i][0].ToString();
                    Errcout++;
                }
            }
            System.Threading.Thread.Sleep(10);
        }

        if ("true" == XYRequest.GetQueryString("del"))
        {
            Response.Write("删除成功！");
        }
        else
        {
            // Reports "N files to generate, M generated successfully", where M is the row count
            // minus the failures. With 40 rows and 3 failures the message reports 40 and 37.
            Response.Write("总共要生成" + dt.Rows.Count.ToString() + "个文件，生成成功" + Convert.ToString(dt.Rows.Count - Errcout) + "个文件！");
        }
    }

    /// <summary>
    /// 删除文件
    /// </summary>
    private void DeleteFile(DataRow dr,string htmlFieldName,string idFieldName,string tableName){
        // A row with no stored path is left alone, with no file check and no database write.
        if (dr[htmlFieldName].ToString() != "")
        {
            // Stored paths use '/' separators. They are turned into '\' and joined to the site
            // root to form a Windows file path, and the existence check lets rows whose file is
            // already gone still reach the column reset.
            if (File.Exists(strSavePath + dr[htmlFieldName].ToString().Replace("/", "\\")))
            {
                File.Delete(strSavePath + dr[htmlFieldName].ToString().Replace("/", "\\"));
            }
            // Clears the path column for this row's id in the given table. Later generation then
            // treats the row as having no file and gives it a new timestamp name.
            Function.UpdateColumuByWhere(htmlFieldName, "", " where " + idFieldName + "=" + dr[idFieldName].ToString(), tableName);
        }
    }

    private void AllBrand(string str)
    {
        //读取生成文件
        string ids = "";
        // The table name is used as written both to select brands and to update them.
        string tableName = "u_Barnd";

        string strWhere = "";
        if (str == "")
        {
            strWhere = " where 1=1 ";
        }
        else
        {
            // Unlike AllModule, the first part is the whole condition, not a value for a date
            // column. "B_Flag=1$4" becomes " where B_Flag=1 and PT_ID=4".
            string[] c = str.Split('$');
            if (c.Length > 1 && c[1] != "") c[1] = MyConvert.GetInt32(c[1]).ToString();
            if (c[0] != "")
            {
                strWhere = " where " +c[0].Replace("|","'");
                if (c[1] != "")
                {
                    strWhere += " and PT_ID=" + c[1];
                }
            }
            else if (c[1] != "")
            {                
                strWhere = " where PT_ID=" + c[1];
            }
        }

        int Errcout = 0;
        DataTable dt = Function.GetDataTable(strWhere, "", tableName);

        bool Del;
        string FileName;
        string FileSuffix;
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            Del = true;
            FileName = "";
            FileSuffix = "";
            // Same reuse rule as AllModule: keep the stored base name only when its extension
            // matches StaticPageSuffix, and remove the old file in every case.
            if (dt.Rows[i]["B_HTMLPage"].ToString() != "")
            {
                try
                {
                    FileName = dt.Rows[i]["B_HTMLPage"].ToString().Split('/')[1].ToString();
                    FileSuffix = FileName.Split('.')[1].ToString();
                    FileName = FileName.Split('.')[0].ToString();
                    if (FileSuffix == webInfo.StaticPageSuffix)
                    {
                        Del = false;
                    }
                }
                catch { }
                Function.DeleteByFile(strSavePath + dt.Rows[i]["B_HTMLPage"].ToString());
            }
            string[] file;
            if (!Del)
            {
                // Brand pages always go to the fixed "brand" folder, whatever folder the stored
                // path named.
                file = new string[] { "brand", FileName + "." + webInfo.StaticPageSuffix };
            }
            else
            {
                file = new string[] { "brand", strFileName + "." + webInfo.StaticPageSuffix };
            }

            FileName = file[0] + "/" + file[1];//生成html路径

            if ("true" == XYRequest.GetQueryString("del"))
            {
                DeleteFile(dt.Rows[i], "B_HTMLPage", "B_ID", "u_Barnd");
            }
            else
            {
                // Renders the brand detail page for this B_ID. There is no pause between rows
                // here.
                if (Function.CreateHTMLPage(file[0], strSavePath, webInfo.WebDomain + "brand/info." + webInfo.WebSuffix + "?infoid=" + dt.Rows[i]["B_ID"].ToString(), file[1]))
                {
                    if (Del)
                    {
                        // Writes back "brand/<timestamp>.<suffix>" only when a new name was
                        // generated.
                        Function.UpdateColumuByWhere("B_HTMLPage", FileName, " where B_ID=" + dt.Rows[i]["B_ID"].ToString(), "u_Barnd");
                    }
                }
                else
                {
                    ids += "," + dt.Rows[i]["B_ID"].ToString();
                    Errcout++;
                }
            }
        }

        if ("true" == XYRequest.GetQueryString("del"))
        {
            Response.Write("删除成功！");
        }
        else
        {
            Response.Write("总共要生成" + dt.Rows.Count.ToString() + "个文件，生成成功" + Convert.ToString(dt.Rows.Count - Errcout) + "个文件！");
        }
    }

    private void AllEngage(string str)
    {
        //读取生成文件
        string ids = "";
        // Rows are read from the XYV_Engageinfo view. Path clearing and write-back go to
        // i_engageinfo by EI_ID, so EI_ID must identify the same record in both.
        string tableName = "XYV_Engageinfo";

        string strWhere = "";
        if (str == "")
        {
            strWhere = " where 1=1 ";
        }
        else
        {
            // The category id is tested against P_ID, and the first part is a complete condition
            // as in AllBrand.
            string[] c = str.Split('$');
            if (c.Length > 1 && c[1] != "") c[1] = MyConvert.GetInt32(c[1]).ToString();
            if (c[0] != "")
            {
                strWhere = " where "+c[0].Replace("|","'");
                if (c[1] != "")
                {
                    strWhere += " and P_ID=" + c[1];
                }
            }
            else if (c[1] != "")
            {
                strWhere = " where P_ID=" + c[1];
            }
        }

        int Errcout = 0;
        DataTable dt = Function.GetDataTable(strWhere, "", tableName);

        bool Del;
        string FileName;
        string FileSuffix;
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            Del = true;
            FileName = "";
            FileSuffix = "";
            if (dt.Rows[i]["EI_HTMLPage"].ToString() != "")
            {
                try
                {
                    FileName = dt.Rows[i]["EI_HTMLPage"].ToString().Split('/')[1].ToString();
                    FileSuffix = FileName.Split('.')[1].ToString();
                    FileName = FileName.Split('.')[0].ToString();
                    if (FileSuffix == webInfo.StaticPageSuffix)
                    {
                        Del = false;
                    }
                }
                catch { }
                Function.DeleteByFile(strSavePath + dt.Rows[i]["EI_HTMLPage"].ToString());
            }
            string[] file;
            if (!Del)
            {
                file = new string[] { "job", FileName + "." + webInfo.StaticPageSuffix };
            }
            else
            {
                file = new string[] { "job", strFileName + "." + webInfo.StaticPageSuffix };
            }

            FileName = file[0] + "/" + file[1];//生成html路径

            if ("true" == XYRequest.GetQueryString("del"))
            {
                DeleteFile(dt.Rows[i], "EI_HTMLPage", "EI_ID", "i_engageinfo");
            }
            else
            {
                string url = "";
                // With IsDomain set, each member's job page is fetched from that member's own
                // subdomain. Otherwise it is fetched from a path under the main domain.
                if (webInfo.IsDomain)
                {
                    string domain = Request.Url.Host;
                    domain = domain.Substring(domain.IndexOf("."));
                    url = "http://" + dt.Rows[i]["U_Name"].ToString() + domain + "/job." + webInfo.WebSuffix + "?id=" + dt.Rows[i]["EI_ID"].ToString();
                }
                else
                {
                    // Path form: WebDomain + "shop/acme/job.<WebSuffix>?id=<EI_ID>".
                    url=webInfo.WebDomain + "shop/" + dt.Rows[i]["U_Name"].ToString() + "/job." + webInfo.WebSuffix + "?id=" + dt.Rows[i]["EI_ID"].ToString();
                }
                if (Function.CreateHTMLPage(file[0], strSavePath, url, file[1]))
                {
                    if (Del)
                    {
                        // Updates the base table, not the view, with "job/<timestamp>.<suffix>".
                        Function.UpdateColumuByWhere("EI_HTMLPage", FileName, " where EI_ID=" + dt.Rows[i]["EI_ID"].ToString(), "i_engageinfo");
                    }
                }
                else
                {
                    ids += "," + dt.Rows[i]["EI_ID"].ToString();
                    Errcout++;
                }
            }
        }

        if ("true" == XYRequest.GetQueryString("del"))
        {
            Response.Write("删除成功！");
        }
        else
        {
            Response.Write("总共要生成" + dt.Rows.Count.ToString() + "个文件，生成成功" + Convert.ToString(dt.Rows.Count - Errcout) + "个文件！");
        }
    }

    private void AllCorporation(string str)
    {
        //读取生成文件
        string ids = "";
        // Reads members from the XYV_UserInfo view. Deletion and write-back target u_User by U_ID.
        string tableName = "XYV_UserInfo";

        string strWhere = "";
        if (str == "")
        {
            // An empty filter here selects only rows with U_Flag=1, not every row as the other
            // batch methods do.
            strWhere = " where U_Flag=1 ";
        }
        else
        {
            // The category id is tested against UT_ID. The first part is a complete condition, as
            // in AllBrand.
            string[] c = str.Split('$');
            if (c.Length > 1 && c[1] != "") c[1] = MyConvert.GetInt32(c[1]).ToString();
            if (c[0] != "")
            {
                strWhere = " where " + c[0].Replace("|", "'");
                if (c[1] != "")
                {
                    strWhere += " and UT_ID=" + c[1];
                }
            }
            else if (c[1] != "")
            {
                strWhere = " where UT_ID=" + c[1];
            }
        }

        int Errcout = 0;
        DataTable dt = Function.GetDataTable(strWhere, "", tableName);

        bool Del;
        string FileName;
        string FileSuffix;
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            Del = true;
            FileName = "";
            FileSuffix = "";
            if (dt.Rows[i]["U_HTMLPage"].ToString() != "")
            {
                try
                {
                    FileName = dt.Rows[i]["U_HTMLPage"].ToString().Split('/')[1].ToString();
                    FileSuffix = FileName.Split('.')[1].ToString();
                    FileName = FileName.Split('.')[0].ToString();
                    if (FileSuffix == webInfo.StaticPageSuffix)
                    {
                        Del = false;
                    }
                }
                catch { }
                Function.DeleteByFile(strSavePath + dt.Rows[i]["U_HTMLPage"].ToString());
            }
            string[] file;
            if (!Del)
            {
                file = new string[] { "shop", FileName + "." + webInfo.StaticPageSuffix };
            }
            else
            {
                file = new string[] { "shop", strFileName + "." + webInfo.StaticPageSuffix };
            }

            FileName = file[0] + "/" + file[1];//生成html路径

            if ("true" == XYRequest.GetQueryString("del"))
            {
                // Clears U_HTMLPage in u_User for this member's U_ID.
                DeleteFile(dt.Rows[i], "U_HTMLPage", "U_ID", "u_User");
            }
            else
            {
                string url = "";
                if (webInfo.IsDomain)
                {
                    string domain = Request.Url.Host;
                    domain = domain.Substring(domain.IndexOf("."));
                    // The same subdomain-or-path choice as the job pages, but the source is the
                    // member's shop index page, with no id parameter.
                    url = "http://" + dt.Rows[i]["U_Name"].ToString() + domain + "/index." + webInfo.WebSuffix;
                }
                else
                {
                    url= webInfo.WebDomain + "shop/" + dt.Rows[i]["U_Name"].ToString() + "/index." + webInfo.WebSuffix;
                }
                if (Function.CreateHTMLPage(file[0], strSavePath, url, file[1]))
                {
                    if (Del)
                    {
                        // Stores "shop/<timestamp>.<suffix>" in the member's U_HTMLPage column.
                        Function.UpdateColumuByWhere("U_HTMLPage", FileName, " where U_ID=" + dt.Rows[i]["U_ID"].ToString(), "u_User");
                    }
                }
                else
                {
                    ids += "," + dt.Rows[i]["U_ID"].ToString();
                    Errcout++;
                }
            }
        }

        if ("true" == XYRequest.GetQueryString("del"))
        {
            Response.Write("删除成功！");
        }
        else
        {
            Response.Write("总共要生成" + dt.Rows.Count.ToString() + "个文件，生成成功" + Convert.ToString(dt.Rows.Count - Errcout) + "个文件！");
        }
    }

    private void AllNews(string str)
    {
        //读取生成文件
        string ids = "";
        string tableName = "n_News";

        string strWhere = "";
        if (str == "")
        {
            strWhere = " where 1=1 ";
        }
        else
        {
            string[] c = str.Split('$');
            if (c.Length > 1 && c[1] != "") c[1] = MyConvert.GetInt32(c[1]).ToString();
            if (c[0] != "")
            {
                strWhere = " where " + c[0].Replace("|", "'");
                if (c[1] != "")
                {
                    // NT_ID holds a comma-separated list of category ids, so a category matches if
                    // it equals the whole value, starts it, sits between commas, or ends it. For
                    // id 5, "5", "5,8", "3,5,9" and "3,5" all match, while "15,3" and "3,15" do
                    // not.
                    strWhere += " and NT_ID = '" + c[1] + "' or PATINDEX('" + c[1] + ",%',NT_ID) <>0 or PATINDEX('%," + c[1] + ",%',NT_ID) <>0 or PATINDEX('%," + c[1] + "',NT_ID) <>0 ";
                }
            }
            else if (c[1] != "")
            {
                // The same four-way list match is used when no condition part is given.
                strWhere = " where NT_ID = '" + c[1] + "' or PATINDEX('" + c[1] + ",%',NT_ID) <>0 or PATINDEX('%," + c[1] + ",%',NT_ID) <>0 or PATINDEX('%," + c[1] + "',NT_ID) <>0 ";
            }
        }

        int Errcout = 0;
        DataTable dt = Function.GetDataTable(strWhere, "", tableName);

        bool Del;
        string FileName;
        string FileSuffix;
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            Del = true;
            FileName = "";
            FileSuffix = "";
            if (dt.Rows[i]["NS_HTMLPage"].ToString() != "")
            {
                try
                {
                    FileName = dt.Rows[i]["NS_HTMLPage"].ToString().Split('/')[1].ToString();
                    FileSuffix = FileName.Split('.')[1].ToString();
                    FileName = FileName.Split('.')[0].ToString();
                    if (FileSuffix == webInfo.StaticPageSuffix)
                    {
                        Del = false;
                    }
                }
                catch { }
                Function.DeleteByFile(strSavePath + dt.Rows[i]["NS_HTMLPage"].ToString());
            }
            string[] file;
            if (!Del)
            {
                file = new string[] { "news", FileName + "." + webInfo.StaticPageSuffix };
            }
            else
            {
                file = new string[] { "news", strFileName + "." + webInfo.StaticPageSuffix };
            }

            FileName = file[0] + "/" + file[1];//生成html路径

            if ("true" == XYRequest.GetQueryString("del"))
            {
                DeleteFile(dt.Rows[i], "NS_HTMLPage", "NS_ID", "n_News");
            }
            else
            {
                // Renders the news content page for this NS_ID into the "news" folder.
                if (Function.CreateHTMLPage(file[0], strSavePath, webInfo.WebDomain + "news/content." + webInfo.WebSuffix + "?ns_id=" + dt.Rows[i]["NS_ID"].ToString(), file[1]))
                {
                    if (Del)
                    {
                        // Stores "news/<timestamp>.<suffix>" only for newly named files.
                        Function.UpdateColumuByWhere("NS_HTMLPage", FileName, " where NS_ID=" + dt.Rows[i]["NS_ID"].ToString(), "n_News");
                    }
                }
                else
                {
                    ids += "," + dt.Rows[i]["NS_ID"].ToString();
                    Errcout++;
                }
            }
        }

        if ("true" == XYRequest.GetQueryString("del"))
        {
            Response.Write("删除成功！");
        }
        else
        {
            Response.Write("总共要生成" + dt.Rows.Count.ToString() + "个文件，生成成功" + Convert.ToString(dt.Rows.Count - Errcout) + "个文件！");
        }
    }

    private void NewsType(string ntid)
    {
        //读取生成文件
        string ids = "";
        string tableName = "n_NewsTitleInfo";

        string strWhere = "";
        string FileName = "";
        string TemplateFile = "";
        // Page size for category listings. It is declared outside the category loop, so a category
        // whose template has no NewsPageList label keeps the size found for an earlier category,
        // or 1 if none was found yet.
        Int32 pageContent = 1;
        if (ntid == "")
        {
            strWhere = " where 1=1 ";
        }
        else
        {
            // The category id is passed through MyConvert.GetInt32 before it enters the SQL text.
            strWhere = " where NT_ID=" + MyConvert.GetInt32(ntid);
        }

        int Errcout = 0;
        int TypeError = 0;
        DataTable dt = Function.GetDataTable(strWhere, "", tableName);
        LabelInfo li = new LabelInfo();
        DRALEVIA.Business.Label labelHash = new DRALEVIA.Business.Label();
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            #region 获取栏目模板内容
            // An empty template folder falls back to the shared channel template. Otherwise the
            // category's own folder under "news" is used.
            if (dt.Rows[i]["NT_TempletFolderAddress"].ToString() == "")
            {
                TemplateFile = "news/channel.htm";//模版路径
            }
            else
            {
                TemplateFile = "/news/" + dt.Rows[i]["NT_TempletFolderAddress"].ToString() + "/channel.htm";//模版路径
            }
            // The template is read from the site root, under templates, then the current template
            // set's path, using the system default encoding.
            StreamReader read = new StreamReader(strSavePath + "templates/"
                + Template.Instance.Path + "/" + TemplateFile, System.Text.Encoding.Default);//读取模板
            string templetHtml = read.ReadToEnd();
            read.Close();

            string strLabel = "", newsLabel = "";

            // The lazy pattern stops at the first '}', so "{XY_a}{XY_b}" yields two separate
            // labels rather than one long match.
            Regex r = new Regex("{XY_.*?}");//匹配模型标签
            MatchCollection mc = r.Matches(templetHtml);
            foreach (Match m in mc)
            {
                strLabel = m.Value;
                strLabel = strLabel.Replace("{", "").Replace("}", "");
                // The braces are stripped, then the first LabelPrefix.Length characters are
                // dropped. The remainder is the key used to look up the stored label definition.
                li = labelHash.GetItem(strLabel.Substring(Function.LabelPrefix.Length));
                if (li != null)
                {
                    // Drops the first and last characters of the label content, then splits the
                    // rest on '┆'. Each segment has the form "key$value". If the trimmed content
                    // were "t$NewsPageList┆n$20", the label type would be NewsPageList and
                    // pageContent would become 20.
                    strLabel = li.L_Content.Substring(1);
                    strLabel = strLabel.Remove(strLabel.Length - 1, 1);
                    string[] s = strLabel.Split('┆');
                    newsLabel = s[0].Split('$')[1].ToString();
                    if (newsLabel == "NewsPageList")
                    {
                        pageContent = Convert.ToInt32(s[1].Split('$')[1].ToString());
                    }
                }
            }
            #endregion//获取栏目模板

            //must del again
            if (Directory.Exists(strSavePath + "news\\" + dt.Rows[i]["NT_EnName"].ToString()))
            {
                // Removes the category's whole output folder and everything under it, in both
                // generate and delete mode. The pages below are therefore rebuilt from nothing,
                // and with del=true this deletion is all that removes them.
                Directory.Delete(strSavePath + "news\\" + dt.Rows[i]["NT_EnName"].ToString(),true);
            }

            //判断当前栏目是否有资讯存在
            string File = " where NS_IsAuditing = 1 ";
            // Counts the audited news whose NT_ID list contains this category, using the same
            // four-way comma-list match as AllNews.
            File = File + " and NT_ID = '" + dt.Rows[i]["NT_ID"].ToString() + "' or PATINDEX('" + dt.Rows[i]["NT_ID"].ToString() + ",%',NT_ID) <>0 or PATINDEX('%," + dt.Rows[i]["NT_ID"].ToString() + ",%',NT_ID) <>0 or PATINDEX('%," + dt.Rows[i]["NT_ID"].ToString() + "',NT_ID) <>0 ";
            int RowsCount = Function.GetRows("n_news","NS_ID",File);
            
            // A category with no matching news gets no pages and no column update, and is not
            // counted in TypeError. Its folder has still been deleted above.
            if(RowsCount>0){
                int Page=0;//分页数
                
                // Rounds the page count up. 25 items at 10 per page give 3 pages, and 20 items
                // give 2.
                if (RowsCount % pageContent == 0)
                {
                    Page = RowsCount/pageContent;
                }
                else
                {
                    Page = RowsCount / pageContent + 1; 
                }
                
                // For 3 pages the files are index, index_2 and index_3. The next links point to
                // index_2, index_3 and then none. The previous links point to index, index and
                // index_2: page 1's previous link points at itself, and page 2's points back at
                // the unnumbered first page.
                for (int j = 0; j < Page; j++)
                {
                    string next = "", previous = "";
                    //当前页数小于或等于总页数，判断显示下一页
                    if (j + 2 <= Page)
                    {
                        next = "/news/" + dt.Rows[i]["NT_EnName"].ToString() + "/index_" + (j + 2) + "." + webInfo.StaticPageSuffix;
                    }
                    //当前页数大于1，判断显示上一页
                    if (j - 1 > 0)
                    {
                        previous = "/news/" + dt.Rows[i]["NT_EnName"].ToString() + "/index_" + (j) + "." + webInfo.StaticPageSuffix;
                    }
                    else
                    {
                        previous = "/news/" + dt.Rows[i]["NT_EnName"].ToString() + "/index." + webInfo.StaticPageSuffix;
                    }
                    
                    // Only the first page drops the number, so it lives at the category folder's
                    // plain index path that is stored in NT_HTMLPage below.
                    if (j > 0)
                    {
                        FileName = "index_" + (j+1) + "." + webInfo.StaticPageSuffix;
                    }
                    else
                    {
                        FileName = "index." + webInfo.StaticPageSuffix;
                    }

                    // The query passes pageindex (counted from 1), the category id, both neighbour
                    // links, the base URL for numbered pages and the static suffix. From these the
                    // channel page can render one slice of the list with matching pager links.
                    if ("true" != XYRequest.GetQueryString("del"))
                    {
                        //se不带单模块级联，通过channels静态进行级联判断，否则会出现多个模块级联，其url后面带有type参数，为空则默认显示全部模块数据
                        bool IsSucceed = Function.CreateHTMLPage("news/" + dt.Rows[i]["NT_EnName"].ToString(), strSavePath, webInfo.WebDomain + "news/channel." + webInfo.WebSuffix + "?pageindex=" + (j + 1) + "&nt_id=" + dt.Rows[i]["NT_ID"].ToString() + "&next=" + next + "&previous=" + previous + "&url=/news/" + dt.Rows[i]["NT_EnName"].ToString() + "/index&htmlsuffix=" + webInfo.StaticPageSuffix, FileName);

                        // Failures are counted per page, not per category.
                        if (!IsSucceed)
                        {
                            ids += "," + dt.Rows[i]["NT_ID"].ToString();
                            Errcout++;
                        }
                    }
                }
                // Clears the stored path in delete mode. Otherwise it records
                // "news/<EnName>/index.<suffix>", the first page's location.
                if ("true" == XYRequest.GetQueryString("del"))
                {
                    Function.UpdateColumuByWhere("NT_HTMLPage", "", " where NT_ID=" + dt.Rows[i]["NT_ID"].ToString(), tableName);
                }
                else
                {
                    Function.UpdateColumuByWhere("NT_HTMLPage", "news/" + dt.Rows[i]["NT_EnName"].ToString() + "/index."+webInfo.StaticPageSuffix, " where NT_ID=" + dt.Rows[i]["NT_ID"].ToString(), tableName);
                }
                // Counts categories that had news and were processed, in either mode.
                TypeError++;
            }

        }
        
        if ("true" == XYRequest.GetQueryString("del"))
        {
            Response.Write("删除成功！");
        }
        else
        {
            // The total is the number of category rows. The success figure subtracts failed page
            // renders from that total, and the last figure is the TypeError count of processed
            // categories.
            Response.Write("总共要生成" + dt.Rows.Count.ToString() + "个文件，生成成功" + Convert.ToString(dt.Rows.Count - Errcout) + "个文件，生成成功" + TypeError + "栏目！");
        }
    }
}
