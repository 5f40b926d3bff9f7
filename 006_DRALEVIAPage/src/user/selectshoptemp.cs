/*
 * Lets a user choose a shop template. On a GET it reads the user's current template name and scans
 * each subfolder of the configured template's shop directory, reading its about info through
 * ShopAbout.GetItem. Each folder that IsAllowUse permits becomes a row in infolist, with its
 * metadata and an about preview image path. On a POST the posted tempname is checked by
 * IsAllowedTemp, which applies the same IsAllowUse rule, before UpdateTmepName stores it. Either
 * outcome sets a message box and a 3-second meta refresh back to this page.
 */
namespace DRALEVIA.Page.user
{
    using System;
    using System.Data;
    using System.Web;
    using System.IO;
    using DRALEVIA.Business;
    using DRALEVIA.Core;
    using DRALEVIA.Page;
    using DRALEVIA.Template;
    using ShopAbout = DRALEVIA.Template.ShopAbout;

    public class selectshoptemp : UserBasePage
    {
        /// <summary>
        /// Holds the user's currently stored template name, exposed to the page template.
        /// </summary>
        public string tempname = "";
        /// <summary>
        /// Filled only on GET, with one row per template folder the user may use.
        /// </summary>
        public DataTable infolist = new DataTable();

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!XYRequest.IsPost())
            {
                pageinfo.PageTitle = "选择网店模板";
                UserReg ur = new UserReg();

                tempname = ur.GetItem(userinfo.userid).U_TempName;

                // The columns must exist before NewRow is called, and their names are the keys
                // assigned below. "img" stays DBNull when a folder has no about image.
                infolist.Columns.Add("id", Type.GetType("System.Int32"));
                infolist.Columns.Add("filename", Type.GetType("System.String"));
                infolist.Columns.Add("filepath", Type.GetType("System.String"));
                infolist.Columns.Add("img", Type.GetType("System.String"));
                infolist.Columns.Add("cname", Type.GetType("System.String"));
                infolist.Columns.Add("access", Type.GetType("System.String"));
                infolist.Columns.Add("user", Type.GetType("System.String"));
                infolist.Columns.Add("author", Type.GetType("System.String"));
                infolist.Columns.Add("createdate", Type.GetType("System.String"));
                infolist.Columns.Add("ver", Type.GetType("System.String"));
                infolist.Columns.Add("copyright", Type.GetType("System.String"));

                ShopAboutInfo shopInfo = null;
                DirectoryInfo root = new DirectoryInfo(Server.MapPath("/templates/" + config.TemplatePath));
                // Only the shop subfolder under the configured template path is enumerated.
                root = new DirectoryInfo(Server.MapPath("/templates/" + config.TemplatePath + "/shop"));

                // The row id starts at 1 and is incremented only when a row is added, so the ids
                // stay contiguous even when templates are skipped.
                int i = 1;

                foreach (FileSystemInfo file in root.GetFileSystemInfos())
                {
                    // Plain files in the shop folder are ignored, and only directories count as
                    // templates.
                    if (file != null && (file.GetType().Name == "DirectoryInfo"))
                    {
                        shopInfo = ShopAbout.GetItem(config.TemplatePath, file.Name);
                        // The user id and grade id are passed as strings because IsAllowUse
                        // matches them as text against the comma-separated User field.
                        if (IsAllowUse(userinfo.userid.ToString(), userinfo.gradeid.ToString(), shopInfo))
                        {
                            DataRow row = infolist.NewRow();
                            row["id"] = i;
                            row["filename"] = file.Name;
                            row["filepath"] = config.TemplatePath;
                            row["cname"] = shopInfo.CName;
                            row["access"] = shopInfo.AccessStr;
                            row["user"] = shopInfo.User;
                            row["author"] = shopInfo.Author;
                            row["createdate"] = shopInfo.CreateDate;
                            row["ver"] = shopInfo.Ver;
                            row["copyright"] = shopInfo.Copyright;

                            DirectoryInfo currentRoot = new DirectoryInfo(Server.MapPath("/templates/" + config.TemplatePath + "/shop/" + file.Name));

                            foreach (FileSystemInfo currentFile in currentRoot.GetFileSystemInfos())
                            {
                                if (currentFile != null)
                                {
                                    string extension = currentFile.Extension.ToLower();
                                    // FileSystemInfo.Extension includes the leading dot, so for
                                    // "about.png" the extension is ".png" and IndexOf("png")
                                    // returns 1, which passes the > 0 test. The extension test
                                    // runs first, so names without a dot never reach Substring. If
                                    // several about images exist, the last one enumerated wins.
                                    if ((extension.IndexOf("jpg") > 0) && (currentFile.Name.Substring(0, currentFile.Name.LastIndexOf(".")) == "about"))
                                    {
                                        row["img"] = "/templates/" + config.TemplatePath + "/shop/" + file.Name + "/" + currentFile.Name;
                                    }
                                    else if ((extension.IndexOf("gif") > 0) && (currentFile.Name.Substring(0, currentFile.Name.LastIndexOf(".")) == "about"))
                                    {
                                        row["img"] = "/templates/" + config.TemplatePath + "/shop/" + file.Name + "/" + currentFile.Name;
                                    }
                                    else if ((extension.IndexOf("png") > 0) && (currentFile.Name.Substring(0, currentFile.Name.LastIndexOf(".")) == "about"))
                                    {
                                        row["img"] = "/templates/" + config.TemplatePath + "/shop/" + file.Name + "/" + currentFile.Name;
                                    }
                                }
                            }
                            // The row is added only after the image scan, so "img" is already set
                            // or left empty.
                            infolist.Rows.Add(row);

                            i++;
                        }
                    }
                }
            }
            else
            {
                string tempName = XYRequest.GetFormString("tempname");
                // IsAllowedTemp runs first, so UpdateTmepName is called only for a valid,
                // permitted folder name. A return value of -2 is treated as failure.
                if (IsAllowedTemp(tempName) && new UserReg().UpdateTmepName(userinfo.userid, tempName) != -2)
                {
                    // Both branches set PageError to 1 and differ only in the message text. The
                    // link points to supplylist, while the refresh and MsgboxURL return to this
                    // page.
                    pageinfo.PageError = 1;

                    pageinfo.MsgboxText = "<a href=\"" + config.WebURL + "user/supplylist." + config.Suffix + "\">选择网店模板成功!3秒钟自动跳转,如果没有跳转请点此处！</a>";
                    pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"3; url=" + config.WebURL + "user/selectshoptemp." + config.Suffix + "\"> ";
                    pageinfo.MsgboxURL = "" + config.WebURL + "user/selectshoptemp." + config.Suffix + "";
                }
                else
                {
                    pageinfo.PageError = 1;
                    pageinfo.MsgboxText = "<a href=\"" + config.WebURL + "user/supplylist." + config.Suffix + "\">选择网店模板失败!3秒钟自动跳转,如果没有跳转请点此处！</a>";
                    pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"3; url=" + config.WebURL + "user/selectshoptemp." + config.Suffix + "\"> ";
                    pageinfo.MsgboxURL = "" + config.WebURL + "user/selectshoptemp." + config.Suffix + "";
                }
            }
        }

        private bool IsAllowedTemp(string tempName)
        {
            // Rejects empty names, names containing characters invalid in a file name, and names
            // made only of dots such as "..", so the posted value is treated as a single folder
            // name under shop.
            if (string.IsNullOrEmpty(tempName) || tempName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || tempName.Trim('.').Length == 0)
                return false;
            // The folder must exist before its about info is read. Then the same permission rule
            // as the listing applies, so a POST accepts only templates a GET would offer.
            if (!Directory.Exists(Server.MapPath("/templates/" + config.TemplatePath + "/shop/" + tempName)))
                return false;
            ShopAboutInfo shopInfo = ShopAbout.GetItem(config.TemplatePath, tempName);
            return shopInfo != null && IsAllowUse(userinfo.userid.ToString(), userinfo.gradeid.ToString(), shopInfo);
        }

        /// <summary>
        /// With Access None and User "all" (in any case), every user is allowed. With Access None
        /// otherwise, User is a comma-separated list of grade ids. With Access User, it is a list
        /// of user ids. The four tests match only whole entries: for User "2,15", grade "1" fails
        /// every test while grade "15" matches EndsWith(",15"). Entries with spaces after the
        /// commas would not match.
        /// </summary>
        private bool IsAllowUse(string userId, string userGradeId, ShopAboutInfo shopInfo)
        {
            /*查看是否授权使用(Access为不限制访问权限,User为ALL时授权对象为所有 )*/
            if ((shopInfo.Access == ShopTemplateAccess.None) && (shopInfo.User.ToLower().Equals("all")))
                return true;

            if (shopInfo.Access == ShopTemplateAccess.None)
            {
                if (shopInfo.User.Equals(userGradeId) ||
                    shopInfo.User.StartsWith(userGradeId + ",") ||
                    shopInfo.User.Contains("," + userGradeId + ",") ||
                    shopInfo.User.EndsWith("," + userGradeId))
                    return true;
            }
            /*当前用户授权使用(访问限制为用户访问)*/
            if (shopInfo.Access == ShopTemplateAccess.User)
            {
                if (shopInfo.User.Equals(userId) ||
                    shopInfo.User.StartsWith(userId + ",") ||
                    shopInfo.User.Contains("," + userId + ",") ||
                    shopInfo.User.EndsWith("," + userId))
                    return true;
            }
            // Any other Access value, or a list without the id, is denied.
            return false;
        }
    }
}
