/*
 * Drives the back office of the running site through HTTP and checks the results in the pages, in
 * the database and in the config file. The nested Admin browser logs in, opens a page and posts
 * that page's own form back with chosen fields changed, so each test reads like clicks on one page
 * after another. Tests that need data the pages do not create insert it first through the business
 * classes or SQL, using unique names, and then look up ids by those names. CheckboxFor finds the
 * checkbox that selects a named row in a list, and AddEditDelete runs the shared add, rename and
 * delete cycle for category pages.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using DRALEVIA.Business;
using DRALEVIA.Core.Data;
using DRALEVIA.Model;
using Xunit;
using static DRALEVIA.Tests.TestData;

namespace DRALEVIA.Tests
{
    /// <summary>The back office on the started site: login and rights, categories, exhibition audit, SEO, log and the other admin pages.</summary>
    public class AdminPagesTests
    {
        /// <summary>A browser on the back office: it opens a page and submits its form as a browser does (the page's own fields and values, some changed, and the button pressed).</summary>
        internal class Admin : Browser
        {
            /// <summary>
            /// Path is the page the form is posted back to, and Html is the last response body,
            /// which Submit reads the form from. Both are updated by every Open and Submit.
            /// </summary>
            public string Path, Html;

            /// <summary>Logs in with name and password (the seeded administrator by default; none when name is null).</summary>
            public Admin(string name = "admin", string password = "admin123")
            {
                // The login response is kept in Html, and Location stays available to the caller,
                // so a test can check the error text or where the login redirected. With a null
                // name the browser starts anonymous.
                if (name != null)
                    Html = Post("/xymanage/login.aspx", new Dictionary<string, string> { ["username"] = name, ["password"] = password });
            }

            /// <summary>Opens a page, following redirects.</summary>
            public string Open(string path)
            {
                // Only 302 responses are followed, and Path tracks each hop. A later Submit then
                // posts to the page actually shown, not to the address first asked for.
                for (Html = Get(Path = path); Last.StatusCode == HttpStatusCode.Found; Html = Get(Path = Location)) { }
                return Html;
            }

            /// <summary>Posts the open page's form with the button pressed (null: none) and fields ("name=value") changed;
            /// a field "file:name=file.png" uploads a small picture.</summary>
            public string Submit(string button, params string[] fields)
            {
                // Starts from the fields the open page already holds, so hidden state such as the
                // view state goes back unchanged unless a field overrides it.
                Dictionary<string, string> form = FormFields(Html);
                // The pressed button is sent as a field with a value, which is how a submit button
                // reaches the server in a browser post.
                if (button != null)
                    form[button] = "ok";
                // Only the last "file:" field is kept, so one upload per submit.
                string[] file = null;
                // Each field is split at its first '=', so a value may contain more of them:
                // "tbconnectionstring=server=bbs" sets tbconnectionstring to "server=bbs". A
                // "file:" entry such as "file:FileUpload=logo.png" becomes ["FileUpload",
                // "logo.png"].
                foreach (string f in fields)
                    if (f.StartsWith("file:"))
                        file = f.Substring(5).Split('=');
                    else
                        form[f.Substring(0, f.IndexOf('='))] = f.Substring(f.IndexOf('=') + 1);
                // Uploads use file[0] as the form field and file[1] as the file name. The response
                // replaces Html so the next Submit works on the page that came back.
                return Html = file == null ? Post(Path, form) : PostMultipart(Path, form, null, file[1], file[0]);
            }
        }

        /// <summary>The name of the row checkbox in the open list page whose row holds text.</summary>
        internal static string CheckboxFor(string html, string text)
        {
            // Splitting at "<tr" gives one chunk per table row. The first chunk whose cell text is
            // exactly text (between '>' and '<') wins, so a name that is only part of a longer
            // cell does not match.
            foreach (string row in html.Split(new[] { "<tr" }, StringSplitOptions.None))
                if (row.Contains(">" + text + "<"))
                    return Regex.Match(row, "name=\"([^\"]*chkExport)\"").Groups[1].Value;
            // Failing here makes a missing row the reported cause instead of a later empty field
            // name.
            throw new Exception(text + " is not listed");
        }

        /// <summary>Adds two categories at once on the edit page, renames the first, deletes the second on the list; returns the renamed name.</summary>
        static string AddEditDelete(Admin admin, string addPage, string nameField, string button, string table, string prefix, string editPage, string listPage)
        {
            // Unique names keep repeated runs from colliding, and they let the ids be looked up by
            // name.
            string first = Unique("c1"), second = Unique("c2");
            admin.Open(addPage);
            // Both names go in one field joined by a full-width comma, and the page is expected to
            // add each one as its own category.
            admin.Submit(button, nameField + "=" + first + "，" + second);
            Assert.Equal(HttpStatusCode.Found, admin.Last.StatusCode);
            // The id and name columns are built from the prefix: "IT_" gives IT_ID and IT_Name,
            // while an empty prefix gives plain ID and Name.
            Func<string, object> id = name => Scalar("select " + prefix + "ID from " + table + " where " + prefix + "Name=@p", name);
            admin.Open(string.Format(editPage, id(first)));
            Assert.Contains(first, admin.Html);
            // Renames by adding "x", so the list check below can tell the edited name from the
            // original.
            admin.Submit(button, nameField + "=" + first + "x");
            Assert.Equal(HttpStatusCode.Found, admin.Last.StatusCode);
            admin.Open(listPage);
            // Checking the second row's box and pressing delete removes only that category.
            admin.Submit("lnkDel", CheckboxFor(admin.Html, second) + "=on");
            Assert.Equal(HttpStatusCode.Found, admin.Last.StatusCode);
            // A plain Get leaves Html and Path as they were, since the list is only read here.
            string list = admin.Get(listPage);
            Assert.Contains(first + "x", list);
            Assert.DoesNotContain(second, list);
            return first + "x";
        }

        /// <summary>The category is offered on the member centre's posting form of the module.</summary>
        static void OnPostingForm(string module, string category)
        {
            // A fresh member is registered for each call, so the posting form is seen as a member
            // would see it, not as the administrator.
            using (var member = new Browser())
            {
                NewMember(member, Unique("cm"));
                // The category must appear as an option text on that module's posting step page.
                Assert.Contains(">" + category + "</option>", member.Get("/user/dis_post_step.aspx?ename=" + module));
            }
        }

        [Fact]
        public void AdministratorLogsInAndAWrongPasswordIsRefused()
        {
            // Admin(null) never logs in, so it gets the anonymous redirect.
            using (var anonymous = new Admin(null))
            {
                anonymous.Get("/xymanage/LogManage/LogList.aspx");
                // The return path rides along encoded in surl, so the login can send the user back
                // to the page first asked for.
                Assert.Equal("/xymanage/login.aspx?surl=%2fxymanage%2fLogManage%2fLogList.aspx", anonymous.Location);
            }
            using (var wrong = new Admin("admin", "wrong"))
            {
                // The wrong password leaves the login page showing its error, and it creates no
                // session, so the index redirects back to login.
                Assert.Contains("用户名或密码错误", wrong.Html);
                wrong.Get("/xymanage/index.aspx");
                Assert.StartsWith("/xymanage/login.aspx", wrong.Location);
            }
            using (var admin = new Admin())
            {
                // A good login answers with a redirect to the index, and the index links the
                // exhibition list.
                Assert.Equal("/xymanage/index.aspx", admin.Location);
                Assert.Contains("ShowInfoManage/ShowInfoList.aspx", admin.Get("/xymanage/index.aspx"));
            }
        }

        [Fact]
        public void AnAdministratorWithoutARightIsRefusedThatPage()
        {
            string name = Unique("ad");
            // The role grants only the rights named in R_Popedom, which does not include the log
            // page.
            SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into b_Role (R_Name, R_Popedom) values (@p, 'b_IndexSEO,i_ShowType')", new SqlParameter("@p", name));
            // The new administrator gets the role by name and the stored password value shown, and
            // Admin(name) then logs in with the constructor's default password.
            SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into b_Admin (UM_Name, UM_PassWord, R_ID) select @p, 'af236fd62ae79f756a71027d8d651023', R_ID from b_Role where R_Name=@p",
                new SqlParameter("@p", name));
            using (var admin = new Admin(name))
            {
                // A page outside the role's rights answers 403 with the no-right message, while
                // pages within it open normally.
                Assert.Contains("没有此项管理权限", admin.Get("/xymanage/LogManage/LogList.aspx"));
                Assert.Equal(HttpStatusCode.Forbidden, admin.Last.StatusCode);
                Assert.Contains("网站与模块首页SEO", admin.Get("/xymanage/SEO/Default.aspx"));
                Assert.Contains("论坛地址", admin.Get("/xymanage/Define_BBS.aspx"));
            }
        }

        [Fact]
        public void InvestmentCategoriesReachThePostingForm()
        {
            using (var admin = new Admin())
            {
                // The investment pages use the misspelled file names as given. The renamed
                // category must then be offered on the investment posting form.
                string name = AddEditDelete(admin, "/xymanage/InviteBusinessman/TyepInfo.aspx", "tbitname", "btadd", "i_InviteBusinessType", "IT_",
                    "/xymanage/InviteBusinessman/InviteBusinessTyepInfo.aspx?Type=1&IT_ID={0}", "/xymanage/InviteBusinessman/TypeList.aspx");
                OnPostingForm("investment", name);
            }
        }

        [Fact]
        public void MachiningCategoriesReachThePostingForm()
        {
            using (var admin = new Admin())
            {
                string name = AddEditDelete(admin, "/xymanage/Demand/MachiningTypeInfo.aspx?Type=0&MT_ID=0", "tbmtname", "btadd", "i_MachiningType", "MT_",
                    "/xymanage/Demand/MachiningTypeInfo.aspx?Type=1&MT_ID={0}", "/xymanage/Demand/MachiningTypeList.aspx");
                // The category is stored with the machining module name, which links it to that
                // module's posting form.
                Assert.Equal("machining", Scalar("select ModuleName from i_MachiningType where MT_Name=@p", name));
                OnPostingForm("machining", name);
            }
        }

        [Fact]
        public void ServiceCategoriesReachThePostingForm()
        {
            // The service category's renamed name goes straight to the service posting form.
            using (var admin = new Admin())
                OnPostingForm("service", AddEditDelete(admin, "/xymanage/Surrogate/ServiceTypeInfo.aspx", "tbstname", "btadd", "i_ServiceType", "ST_",
                    "/xymanage/Surrogate/ServiceTypeInfo.aspx?Type=1&ST_ID={0}", "/xymanage/Surrogate/ServiceTypeList.aspx"));
        }

        [Fact]
        public void ExhibitionAndBrandCategoriesAreAddedEditedAndDeleted()
        {
            using (var admin = new Admin())
            {
                // Exhibition categories use the SHT_ prefix. Brand categories have unprefixed
                // columns and their own field and button names.
                AddEditDelete(admin, "/xymanage/ShowInfoManage/ShowTypeInfo.aspx", "tbctname", "btadd", "i_ShowType", "SHT_",
                    "/xymanage/ShowInfoManage/ShowTypeInfo.aspx?Type=1&SHT_ID={0}", "/xymanage/ShowInfoManage/ShowTypeList.aspx");
                AddEditDelete(admin, "/xymanage/basic/BrandTypeAdd.aspx?ParentID=0", "txtName", "btnok", "XY_BrandType", "",
                    "/xymanage/basic/BrandTypeAdd.aspx?ParentID=0&ID={0}", "/xymanage/basic/BrandTypeList.aspx");
            }
        }

        [Fact]
        public void JobPositionsReachTheJobAdForm()
        {
            // Two positions are added one at a time, since this page takes one name per submit.
            string first = Unique("j1"), second = Unique("j2");
            using (var admin = new Admin())
            {
                foreach (string name in new[] { first, second })
                {
                    admin.Open("/xymanage/basic/Post.aspx");
                    admin.Submit("btnOk", "txtName=" + name);
                    Assert.Equal(HttpStatusCode.Found, admin.Last.StatusCode);
                }
                admin.Open("/xymanage/basic/Post.aspx");
                // The grid names row controls ctl02, ctl03 and so on for data rows from the first,
                // so subtracting 2 gives the row index. A checkbox under ctl05 means row 3.
                int row = int.Parse(Regex.Match(CheckboxFor(admin.Html, first), "ctl(\\d+)").Groups[1].Value) - 2;
                // A postback from the grid with "up$row" opens that row for editing, and the edit
                // box then holds the current name.
                Assert.Contains("value=\"" + first + "\"", admin.Submit(null, "__EVENTTARGET=gvList", "__EVENTARGUMENT=up$" + row));
                // Button2 saves the edited name from Textbox1.
                admin.Submit("Button2", "Textbox1=" + first + "x");
                admin.Open("/xymanage/basic/Post.aspx");
                admin.Submit("btndelete", CheckboxFor(admin.Html, second) + "=on");
                Assert.Equal(HttpStatusCode.Found, admin.Last.StatusCode);
            }
            // The job ad form of a fresh member must offer the renamed position and no longer list
            // the deleted one.
            using (var member = new Browser())
            {
                NewMember(member, Unique("jm"));
                string form = member.Get("/user/engageadd.aspx");
                Assert.Contains(">" + first + "x</option>", form);
                Assert.DoesNotContain(second, form);
            }
        }

        [Fact]
        public void ACategoryWithSubcategoriesIsNotDeleted()
        {
            string parent = Unique("p"), child = Unique("k");
            var types = new ShowType();
            // The categories are inserted through the business class, not the pages, so the test
            // starts with a parent and child in place.
            types.Insert(new ShowTypeInfo { SHT_Name = parent, ModuleName = "exhibition" });
            // The parent's id is looked up by its unique name, so the child can point to it.
            long parentId = Convert.ToInt64(Scalar("select SHT_ID from i_ShowType where SHT_Name=@p", parent));
            types.Insert(new ShowTypeInfo { SHT_Name = child, SHT_ParentID = parentId, ModuleName = "exhibition" });
            using (var admin = new Admin())
            {
                admin.Open("/xymanage/ShowInfoManage/ShowTypeList.aspx");
                // Deleting a category that has children is refused with a message, and the child
                // stays listed under its parent.
                Assert.Contains("请先删除子类别", admin.Submit("lnkDel", CheckboxFor(admin.Html, parent) + "=on"));
                Assert.Contains(child, admin.Get("/xymanage/ShowInfoManage/ShowTypeList.aspx?SHT_ParentID=" + parentId));
                // The parent is renamed to include angle brackets, which the list heading must
                // HTML-encode.
                types.Update(new ShowTypeInfo { SHT_ID = parentId, SHT_Name = parent + "<展>", ModuleName = "exhibition" });
                Assert.Contains(parent + "&lt;展&gt;合作类别列表", admin.Get("/xymanage/ShowInfoManage/ShowTypeList.aspx?SHT_ParentID=" + parentId));
            }
        }

        [Fact]
        public void ThePagerMovesToTheNextPage()
        {
            string parent = Unique("pg");
            var types = new MachiningType();
            types.Insert(new MachiningTypeInfo { MT_Name = parent, ModuleName = "machining" });
            long parentId = Convert.ToInt64(Scalar("select MT_ID from i_MachiningType where MT_Name=@p", parent));
            // Adds 11 subcategories, _0 to _10, one more than fits on the first page.
            for (int i = 0; i <= 10; i++)
                types.Insert(new MachiningTypeInfo { MT_Name = parent + "_" + i, MT_ParentID = parentId, ModuleName = "machining" });
            using (var admin = new Admin())
            {
                // The first page holds "_0" out of its rows, so it is the row sorted last.
                Assert.DoesNotContain(parent + "_0<", admin.Open("/xymanage/Demand/MachiningTypeList.aspx?MT_ParentID=" + parentId));
                Assert.Contains("共 11 条 第 1/2 页", admin.Html);
                // The pager's next link is a postback whose event target is page1$next.
                admin.Submit(null, "__EVENTTARGET=page1$next");
                Assert.Contains("共 11 条 第 2/2 页", admin.Html);
                // Page 2 holds only the one row left over, "_0", so "_1" must not be on it.
                Assert.Contains(parent + "_0<", admin.Html);
                Assert.DoesNotContain(parent + "_1<", admin.Html);
            }
        }

        /// <summary>An exhibition of a new member, not yet audited; returns its id.</summary>
        static long NewExhibition(string title, out long memberId)
        {
            // The member is created through the site and its id kept, and the browser is closed
            // right after.
            using (var member = new Browser())
                memberId = NewMember(member, Unique("ex"));
            // The exhibition is inserted straight into the table with category 1 and the current
            // time for every date, and with no audit done.
            SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into i_ShowInfo (U_ID, SHT_ID, SHI_Title, SHI_BeginTime, SHI_EndTime, SHI_InfoEndTime)" +
                " values (@u, 1, @p, getdate(), getdate(), getdate())", new SqlParameter("@p", title), new SqlParameter("@u", memberId));
            // Looked up by title, which is unique per call.
            return Convert.ToInt64(Scalar("select SHI_ID from i_ShowInfo where SHI_Title=@p", title));
        }

        [Fact]
        public void AnAuditedExhibitionShowsOnItsPublicPage()
        {
            string title = Unique("fair");
            long id = NewExhibition(title, out long memberId);
            using (var visitor = new Admin(null))
            using (var admin = new Admin())
            {
                // Before the audit the public page says the item does not exist.
                Assert.Contains("信息不存在或已被删除", visitor.Get("/exhibition/info.aspx?infoid=" + id));
                admin.Open("/xymanage/ShowInfoManage/ShowInfoList.aspx");
                Assert.Contains("ShowInfoShow.aspx?SHI_ID=" + id, admin.Html);
                Assert.Contains(title, admin.Open("/xymanage/ShowInfoManage/ShowInfoShow.aspx?SHI_ID=" + id));
                // The audit button on the detail page redirects to the list page.
                admin.Submit("btAuditing");
                Assert.StartsWith("ShowInfoList.aspx", admin.Location.Substring(admin.Location.LastIndexOf('/') + 1));
                // After the audit the public page shows the title as its heading.
                Assert.Contains("<h1>" + title + "</h1>", visitor.Get("/exhibition/info.aspx?infoid=" + id));
            }
        }

        [Fact]
        public void ARejectedExhibitionCostsThePosterByTheFaithSettings()
        {
            long id = NewExhibition(Unique("bad"), out long memberId);
            // UpdateUserFictitiouCount runs before the balance is read, so the expected deduction
            // is measured from the balance after it.
            new UserFictitiouCount().UpdateUserFictitiouCount(memberId, 50);
            decimal money = new UserFictitiouCount().GetItem(memberId).C_LeftMoney;
            // Reads one integer column of the member's row, so faith and error counts can be
            // compared before and after.
            Func<string, int> user = column => Convert.ToInt32(Scalar("select " + column + " from u_User where U_ID=@p", memberId));
            int faith = user("U_Faith"), errors = user("U_CommonErr");
            using (var admin = new Admin())
            {
                admin.Open("/xymanage/basic/FaithSet.aspx");
                // The faith settings are set to 3 points and 7 money per business error, along
                // with a reason label, and are saved before the rejection uses them.
                admin.Submit("btnok", "businesserrfaith=3", "businesserrfaithuu=7", "bussinessmark=展会违规");
                Assert.Contains("设置成功", admin.Html);
                Assert.Contains("value=\"展会违规\"", admin.Get("/xymanage/basic/FaithSet.aspx"));
                admin.Open("/xymanage/ShowInfoManage/ShowInfoShow.aspx?SHI_ID=" + id);
                // Rejects the exhibition as a common error, with a reason.
                admin.Submit("btadd", "err=rbcommonerror", "tareason=资料不实");
            }
            // Every effect is compared at once: with faith 20, 0 errors and money 50 before, the
            // expected values are 17, 1, 43, not audited and the given reason.
            Assert.Equal(new object[] { faith - 3, errors + 1, money - 7, false, "资料不实" }, new object[] { user("U_Faith"), user("U_CommonErr"),
                new UserFictitiouCount().GetItem(memberId).C_LeftMoney, Scalar("select A_IsAudited from XYV_ShowInfo where SHI_ID=@p", id), Scalar("select A_Reason from XYV_ShowInfo where SHI_ID=@p", id) });
        }

        [Fact]
        public void TheSiteSeoSetsTheHomePageTitle()
        {
            string title = Unique("home");
            using (var admin = new Admin())
            {
                admin.Open("/xymanage/SEO/Default.aspx");
                // Sets the site title and keywords. The home page must then use them in its title
                // tag and keywords meta content.
                Assert.Contains("设置成功", admin.Submit("btnset", "tbtitle=" + title, "tbkw=关键字" + title));
            }
            string home;
            using (var visitor = new Admin(null))
                home = visitor.Get("/index.aspx");
            Assert.Contains("<title>" + title + "</title>", home);
            Assert.Contains("content=\"关键字" + title + "\"", home);
        }

        [Fact]
        public void ModuleSeoReachesTheDetailPageAndTheLog()
        {
            string title = Unique("seo"), show = Unique("fair");
            long id = NewExhibition(show, out long memberId);
            // Audits the exhibition through the business class, so its public detail page can be
            // shown.
            new Show().AddIsAditing(id, true, "", "");
            using (var admin = new Admin())
            {
                admin.Open("/xymanage/SEO/info.aspx");
                // Changing the module dropdown is a postback, which loads that module's SEO fields
                // before they are edited.
                admin.Submit(null, "__EVENTTARGET=ddlmoudellist", "ddlmoudellist=exhibition");
                // {keyword} in the template stands for the item's own title, so the detail page's
                // title becomes the exhibition title, the joining text and the test title,
                // followed by the site name.
                Assert.Contains("SEO详细设置成功", admin.Submit("btnset", "tbinfotitle={keyword}的" + title));
                Assert.Contains("<title>" + show + "的" + title + "_DRALEVIA</title>", admin.Get("/exhibition/info.aspx?infoid=" + id));
                admin.Open("/xymanage/SEO/info.aspx");
                // The value -3 selects the company page settings in the same dropdown.
                admin.Submit(null, "__EVENTTARGET=ddlmoudellist", "ddlmoudellist=-3");
                Assert.Contains("SEO详细设置成功", admin.Submit("btnset", "tbinfotitle={keyword}的店" + title));
                // The company name is matched only by its start, since the rest of it is not known
                // here.
                Assert.Matches("<title>公司ex[^<]*的店" + title, admin.Get("/company/info.aspx?ui=" + memberId));
                // The SEO change is also written to the administrator log.
                Assert.Contains("设置SEO信息成功", admin.Get("/xymanage/LogManage/LogList.aspx"));
            }
        }

        [Fact]
        public void TheLogFindsAndDeletesAnAdministratorsActions()
        {
            string name = Unique("lg");
            // The administrator gets role 1 directly and logs in with the constructor's default
            // password.
            SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into b_Admin (UM_Name, UM_PassWord, R_ID) values (@p, 'af236fd62ae79f756a71027d8d651023', 1)", new SqlParameter("@p", name));
            // Logging in and closing the browser leaves a login entry in the log for this name.
            new Admin(name).Dispose();
            using (var admin = new Admin())
            {
                admin.Open("/xymanage/LogManage/LogList.aspx");
                // Button4 searches the log by administrator name.
                admin.Submit("Button4", "TextBox1=" + name);
                Assert.Contains(name + " 登录后台", admin.Html);
                Assert.Contains("删除成功", admin.Submit("Button1", CheckboxFor(admin.Html, name) + "=on"));
                // No log entry for the name may be left after the delete.
                Assert.Equal(0, DRALEVIA.Business.Utils.GetTotalRecotd("XYV_Log", "L_ID", "UM_Name='" + name + "'"));
            }
        }

        [Fact]
        public void HeadlineNewsRowsAreAddedRecommendedAndDeleted()
        {
            string first = Unique("n1"), second = Unique("n2");
            using (var admin = new Admin())
            {
                admin.Open("/xymanage/news/AnomulyNewsInfo.aspx");
                // One submit adds two headline rows as comma lists, with a colour only for the
                // first (the second is empty) and open types 0 and 1.
                admin.Submit("btok", "anomulynewstitle=" + first + "," + second, "anomulynewsurl=/a.aspx,/b.aspx", "newscolor=#00FF00,", "opentype=0,1");
                Assert.Equal("AnomulyNewsList.aspx", admin.Location.Substring(admin.Location.LastIndexOf('/') + 1));
                // The two rows are saved as one record, with rows joined by '|' and a colour after
                // '$' only where one was given.
                long id = Convert.ToInt64(Scalar("select AI_ID from n_AnomulyNewsInfo where AI_Title=@p", first + "$#00FF00|" + second));
                // Open type 0 is stored as _self and 1 as _blank, each after its link.
                Assert.Equal("/a.aspx$_self|/b.aspx$_blank", new AnomulyNews().GetItem(id).AI_Link);
                admin.Open("/xymanage/news/AnomulyNewsList.aspx");
                // The checkbox row is found by the record id, and its grid row index comes from
                // the ctl number as in the job positions test.
                int row = int.Parse(Regex.Match(CheckboxFor(admin.Html, id.ToString()), "ctl(\\d+)").Groups[1].Value) - 2;
                // A new record starts out recommended.
                Assert.Contains("已推荐", admin.Html);
                // The grid's SetIsCommend postback turns recommendation off.
                admin.Submit(null, "__EVENTTARGET=gvlist", "__EVENTARGUMENT=SetIsCommend$" + row);
                Assert.False(new AnomulyNews().GetItem(id).AI_IsCommend);
                admin.Submit("lnkDel", CheckboxFor(admin.Html, id.ToString()) + "=on");
                // GetItem returns null once the record is deleted.
                Assert.Null(new AnomulyNews().GetItem(id));
            }
        }

        [Fact]
        public void SystemMessagesAreListedByTypeAndDeleted()
        {
            string brand = Unique("sb"), supply = Unique("ss");
            // Two messages of different types are inserted directly, so the filter can be shown to
            // keep one and drop the other.
            new SysMessage().Insert(new SysMessageInfo { SM_Type = 6, SM_Title = brand, SM_Content = "品牌" });
            new SysMessage().Insert(new SysMessageInfo { SM_Type = 1, SM_Title = supply, SM_Content = "供求" });
            using (var admin = new Admin())
            {
                admin.Open("/xymanage/MessageManage/SysMessageList.aspx");
                // The filter by type 6 shows its own type label and hides the type 1 message.
                admin.Submit("btnFind", "ddlSmType=6");
                Assert.Contains(brand, admin.Html);
                Assert.Contains("品牌留言", admin.Html);
                Assert.DoesNotContain(supply, admin.Html);
                admin.Submit("lnkDel", CheckboxFor(admin.Html, brand) + "=on");
                // The count of rows with the brand title must be zero after the delete.
                Assert.Equal(0, DRALEVIA.Business.Utils.GetTotalRecotd("u_sysmessage", "SM_ID", "SM_Title='" + brand + "'"));
            }
        }

        [Fact]
        public void PicturesUploadForTheSettingsAndTheNewsEditor()
        {
            string site = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test output folder until a parent holds the site folder, whose
            // path the uploads are checked under.
            while (!Directory.Exists(System.IO.Path.Combine(site, "007_Web")))
                site = System.IO.Path.GetDirectoryName(site.TrimEnd('/'));
            site = System.IO.Path.Combine(site, "007_Web");
            using (var admin = new Admin())
            {
                admin.Open("/xymanage/basic/PicUpload.aspx");
                // The picture page answers with a script that holds the saved relative path and,
                // after '$', the attachment id.
                Match saved = Regex.Match(admin.Submit("btadd", "file:FileUpload=logo.png"), "returnValue='/(Upload/WebInfo/[^$]+)\\$(\\d+)'");
                Assert.True(File.Exists(System.IO.Path.Combine(site, saved.Groups[1].Value)));
                // The attachment record is tied to the site settings table.
                Assert.Equal("b_WebInfo", new Attachment().GetItem(long.Parse(saved.Groups[2].Value)).DescTabName);
                // The editor upload posts the file as fileData. Its answer calls the insert
                // function with the saved path and echoes the width, height and border sent.
                Match inserted = Regex.Match(admin.PostMultipart("/xymanage/news/upload.aspx", new Dictionary<string, string> { ["fileName"] = "p.png", ["imgWidth"] = "40", ["imgHeight"] = "30", ["imgBorder"] = "0" }, null, "p.png", "fileData"),
                    "draleviaInsertImage\\('/(Upload/n_News/[^']+)','40','30','0'\\)");
                Assert.True(File.Exists(System.IO.Path.Combine(site, inserted.Groups[1].Value)));
            }
        }

        [Fact]
        public void MessageTemplatesWrittenInTheBackOfficeAreTheLeadPagesQuickMessages()
        {
            // All four names come from the same prefix, and Unique keeps them apart.
            string first = Unique("qm"), second = Unique("qm"), offerOnly = Unique("qm"), name = Unique("qm");
            long user = NewsDataTests.NewMember(name);
            long lead = LabelTests.NewSupply(user, 1, Unique("offer"), 30);
            // Creates a machining demand for the same member and gets its id, so its lead page can
            // be checked too.
            new Demand().Insert(new DemandInfo { UserID = user, Title = Unique("mc"), InfoContent = "说明", SortID = 1, InfoType = 1, EndTime = DateTime.Now.AddDays(30) }, out long machining);
            using (var admin = new Admin())
            {
                admin.Open("/xymanage/MessageManage/SysMessageList.aspx");
                // The add link redirects to the blank info page.
                admin.Submit("lnkAdd");
                Assert.EndsWith("/SysMessageInfo.aspx", admin.Location);
                foreach (string title in new[] { first + "x", second, offerOnly })
                {
                    admin.Open("/xymanage/MessageManage/SysMessageInfo.aspx");
                    // offerOnly is saved as type 1, and the other two as type 0.
                    admin.Submit("btok", "ddlSmType=" + (title == offerOnly ? "1" : "0"), "tbtitle=" + title, "tbcontent=您好，" + title);
                    Assert.EndsWith("/SysMessageList.aspx", admin.Location);
                }
                object id = Scalar("select SM_ID from u_sysmessage where SM_Title=@p", first + "x");
                Assert.Contains("SysMessageInfo.aspx?SM_ID=" + id, admin.Open("/xymanage/MessageManage/SysMessageList.aspx"));
                Assert.Contains(first + "x", admin.Open("/xymanage/MessageManage/SysMessageInfo.aspx?SM_ID=" + id));
                // Only the title is changed here, so the content saved with the first title must
                // stay.
                admin.Submit("btok", "tbtitle=" + first);
                Assert.Equal("您好，" + first + "x", new SysMessage().GetItem(Convert.ToInt32(id)).SM_Content);
            }
            // An offer lead page lists type 0 and type 1 templates as quick messages.
            string page = new Browser().Get("/search/sell.aspx?flag=offer&infoid=" + lead);
            foreach (string title in new[] { first, second, offerOnly })
                Assert.Contains(">" + title + "</option>", page);
            // The machining lead and shop contact pages list type 0 templates only, so the type 1
            // one must not appear.
            foreach (string other in new[] { "/search/sell.aspx?flag=machining&infoid=" + machining, "/shop/contact.aspx?u_name=" + name })
            {
                page = new Browser().Get(other);
                Assert.Contains(">" + second + "</option>", page);
                Assert.DoesNotContain(offerOnly, page);
            }
        }

        [Fact]
        public void AnAdMadeInASlotShowsWhereItsLabelIsPlacedWhileItIsOn()
        {
            string shown = Unique("ad"), off = Unique("ad");
            using (var admin = new Admin())
            {
                admin.Open("/xymanage/advertising/AdList.aspx");
                // The add link redirects to the ad form.
                admin.Submit("lnkAdd");
                Assert.EndsWith("/AdAdd.aspx", admin.Location);
                admin.Open("/xymanage/advertising/AdAdd.aspx");
                // Makes an ad in slot 1 through the form, with its link, picture and hover text.
                admin.Submit("btadd", "ddlplace=1", "tbname=" + shown, "ddltype=2", "tblinkurl=http://example.com/" + shown,
                    "tbpicurl=/Upload/" + shown + ".png", "tbalt=提示" + shown);
                Assert.EndsWith("/AdList.aspx", admin.Location);
                // A second ad in the same slot is inserted disabled, so the home page must leave
                // it out.
                new AdPlace().Insert(new AdPlaceInfo { AP_ID = 1, AD_Name = off, AD_NoteText = off, AD_Isuse = false });
                Assert.Contains(">首页广告<", admin.Open("/xymanage/advertising/AdList.aspx"));
                // This list address redirects to the slot type list, keeping the same AT_PID.
                admin.Get("/xymanage/advertising/AdPtList.aspx?AT_PID=1");
                Assert.Equal("/xymanage/advertising/AdPlaceTypeList.aspx?AT_PID=1", admin.Location);
            }
            string home = new Browser().Get("/index.aspx");
            // The enabled ad shows on the home page as a linked picture opening in a new window.
            Assert.Contains("<li><a href=\"http://example.com/" + shown + "\" target=\"_blank\" title=\"提示" + shown + "\"><img src=\"/Upload/" + shown + ".png\"", home);
            Assert.DoesNotContain(off, home);
        }

        [Fact]
        public void ForumSettingsAreShownAndSavedInConfigConfig()
        {
            // The config file is read first and written back in finally, so the test leaves the
            // site's settings as they were.
            string file = System.IO.Path.Combine(SiteRoot, "config", "config.config"), original = File.ReadAllText(file);
            try
            {
                using (var admin = new Admin())
                {
                    // The form shows the forum address that the plugin config holds now.
                    Assert.Contains("value=\"" + DRALEVIA.Plugin.DZ.Config.Instance.BBSURL + "\"", admin.Open("/xymanage/Define_BBS.aspx"));
                    // The radio button sends its own value rbstate, which turns the forum on.
                    Assert.Contains("设置成功", admin.Submit("btnok", "state=rbstate", "tbid=7", "tbdomain=.example.com", "tbconnectionstring=server=bbs",
                        "tbpasswordkey=k1", "tburl=http://127.0.0.1:1/bbs/"));
                    string saved = File.ReadAllText(file);
                    // Each submitted value is saved as an element of the config file, and the
                    // trailing slash of the submitted forum address is dropped.
                    foreach (string setting in new[] { "<IsEnabled>true<", "<ID>7<", "<Domain>.example.com<", "<ConnectionString>server=bbs<",
                        "<PasswordKey>k1<", "<BBSURL>http://127.0.0.1:1/bbs<" })
                        Assert.Contains(setting, saved);
                    // Reopening the page shows the saved values again.
                    Assert.Contains("value=\"rbstate\" checked=\"checked\"", admin.Open("/xymanage/Define_BBS.aspx"));
                    Assert.Contains("value=\".example.com\"", admin.Html);
                }
            }
            finally
            {
                File.WriteAllText(file, original);
            }
        }

        [Fact]
        public void AnInvestmentSubcategoryStoresTheBigCategoryItIsAddedUnder()
        {
            // Angle brackets in the big category's name check that the list heading encodes them.
            string big = Unique("ib") + "<进口>", sub = Unique("is");
            new InviteBusinessType().Insert(new InviteBusinessTypeInfo { IT_Name = big, ModuleName = "investment" });
            object bigId = Scalar("select IT_ID from i_InviteBusinessType where IT_Name=@p", big);
            using (var admin = new Admin())
            {
                Assert.Contains(big.Replace("<", "&lt;").Replace(">", "&gt;") + "招商代理类别列表", admin.Open("/xymanage/InviteBusinessman/TypeList.aspx?IT_ParentID=" + bigId));
                // Opening the add page with Type=0 and the big category's id adds the new category
                // under it.
                admin.Open("/xymanage/InviteBusinessman/TyepInfo.aspx?Type=0&IT_ID=" + bigId);
                admin.Submit("btadd", "tbitname=" + sub);
            }
            // The subcategory must store the big category both as its parent and as its big
            // category.
            Assert.Equal(new[] { bigId, bigId }, new[] { Scalar("select IT_ParentID from i_InviteBusinessType where IT_Name=@p", sub), Scalar("select IT_BID from i_InviteBusinessType where IT_Name=@p", sub) });
        }

        [Fact]
        public void ButtonsCallChecksThatThePagesDefine()
        {
            using (var admin = new Admin())
            {
                // admin.js is shared by the pages, so a check may be defined there or in the page
                // itself.
                string script = admin.Get("/xymanage/js/admin.js");
                foreach (string page in new[] { "KeyWord/KeywordTimesInfo.aspx", "KeyWord/KeywordList.aspx", "basic/Post.aspx", "basic/FaithSet.aspx", "basic/PicUpload.aspx",
                    "news/AnomulyNewsInfo.aspx", "InviteBusinessman/TyepInfo.aspx", "advertising/AdPlaceType.aspx", "LabelManage/Infoset.aspx?type=supply" })
                {
                    string html = admin.Open("/xymanage/" + page);
                    // Every "return name(" call in a page, typically in a button's onclick, must
                    // match a function defined with that exact name in the script or the page.
                    foreach (Match call in Regex.Matches(html, "return (\\w+)\\("))
                        Assert.True(Regex.IsMatch(script + html, "function " + call.Groups[1].Value + "\\("), page + " calls " + call.Groups[1].Value + "()");
                }
            }
        }

        [Fact]
        public void TheHomePageLinksEverySectionAndEachLinkOpens()
        {
            using (var admin = new Admin())
            {
                string home = admin.Get("/xymanage/index.aspx");
                // Every folder under the back office except js and UserControl must be linked from
                // the admin home page.
                foreach (string folder in Directory.GetDirectories(System.IO.Path.Combine(SiteRoot, "xymanage")))
                {
                    string name = System.IO.Path.GetFileName(folder);
                    if (name != "js" && name != "UserControl")
                        Assert.Contains("href=\"" + name + "/", home);
                }
                // Each list link of the home page must open with status 200 after redirects,
                // without landing on another page such as the login.
                foreach (Match link in Regex.Matches(home, "<li><a href=\"([^\"]+)\""))
                {
                    admin.Open("/xymanage/" + link.Groups[1].Value);
                    Assert.Equal(HttpStatusCode.OK, admin.Last.StatusCode);
                    Assert.StartsWith("/xymanage/" + link.Groups[1].Value, admin.Path);
                }
            }
        }
    }
}
