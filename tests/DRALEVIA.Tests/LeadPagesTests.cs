/*
 * Integration tests that drive the running site through Browser sessions, posting trade leads of
 * the four modules and exhibitions from the member centre and the post wizard, then checking the
 * rendered pages and the stored rows. The Modules table gives each module's table, id column,
 * title column and gallery flag, so LeadId can find a new row by its title. LeadForm builds the
 * base form that each test adjusts, and PostFromCentre loads the post page before submitting it.
 * Every title comes from Unique, so rows from different tests and runs can be told apart in the
 * shared database.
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
    /// <summary>Trade leads on the started site: posting from the member centre and the wizard, editing, detail pages, uploads.</summary>
    // Runs apart from the other tests that read or change the site settings (webinfo.config)
    [Collection("webinfo.config")]
    public class LeadPagesTests
    {

        // module -> table, id column, title column, detail-page flag of the picture gallery
        static readonly Dictionary<string, string[]> Modules = new Dictionary<string, string[]>
        {
            ["offer"] = new[] { "i_Supply", "SD_ID", "SD_Title", "selloffer" },
            ["machining"] = new[] { "i_Demand", "SD_ID", "SD_Title", "sellmachining" },
            ["investment"] = new[] { "i_InviteBusinessmanInfo", "IBI_ID", "IBI_Title", "sellinvestment" },
            ["service"] = new[] { "i_ServiceInfo", "S_ID", "S_Title", "sellservice" }
        };

        /// <summary>
        /// Reads the id column of the module's table for the row whose title column equals the
        /// title, using the indexes 0, 1 and 2 of the Modules entry; a repeated title would make
        /// the pick ambiguous, hence unique titles. Only keys of Modules work here, so exhibition
        /// rows are looked up with their own SQL.
        /// </summary>
        static long LeadId(string module, string title) =>
            Convert.ToInt64(Scalar("select " + Modules[module][1] + " from " + Modules[module][0] + " where " + Modules[module][2] + "=@p", title));

        /// <summary>The lead form's fields for a module, as dis_post_step, post_result and adv_post read them.</summary>
        static Dictionary<string, string> LeadForm(string module, string title, string typeId = "1")
        {
            // Fields every module's form carries: hidTypeId is the product type (an empty value is
            // refused on posting), the content is the title with a prefix so detail pages can be
            // checked for it, items ends up in SD_Flag and rad is the 30 that the edit form later
            // echoes in InitEndDate.
            var form = new Dictionary<string, string> { ["hidTypeId"] = typeId, ["infotitle"] = title, ["dralevia"] = "内容" + title, ["items"] = "1", ["rad"] = "30" };
            // Each extra field is written as name=value and split at '='; no value contains a
            // second '=', so index 1 is the whole value. Modules without a branch here, such as
            // service and exhibition, get only the base fields.
            if (module == "offer")
                foreach (var f in new[] { "txtsprice=12", "txtsunit=台", "txtssmallnum=2", "txtscountnum=50", "upt=0" })
                    form[f.Split('=')[0]] = f.Split('=')[1];
            // Machining has its own price, unit and quantity names, with a c where offer has an s.
            if (module == "machining")
                foreach (var f in new[] { "txtcprice=8", "txtcunit=件", "txtcsmallnum=1", "txtccountnum=9" })
                    form[f.Split('=')[0]] = f.Split('=')[1];
            // Investment leads carry a typed city and brand texts; the stored area also depends on
            // the rbcity radio, as the area test shows.
            if (module == "investment")
                foreach (var f in new[] { "city=深圳", "txtbrand=老牌子", "txtdemand=有渠道", "txtsupport=给广告", "pageurl=http://example.com/" })
                    form[f.Split('=')[0]] = f.Split('=')[1];
            // Callers change entries of the returned dictionary before posting it.
            return form;
        }

        /// <summary>Posts a lead from the member centre; returns where the page sends the member.</summary>
        static string PostFromCentre(Browser browser, string module, Dictionary<string, string> form, string picture = null)
        {
            // The same URL serves the form and takes the post; loading it first makes a page that
            // no longer renders the title field fail here instead of at the redirect check.
            string page = "/user/dis_post_step.aspx?ename=" + module;
            Assert.Contains("name=\"infotitle\"", browser.Get(page));
            browser.PostMultipart(page, form, page, picture);
            // The redirect target is the outcome: dis_post_step_2.aspx with type=success,
            // type=defeate for a refused form, or type=yes for a repeated title.
            return browser.Location;
        }

        /// <summary>
        /// With insert auditing switched on, a new lead of each module stays hidden until it is
        /// passed; afterwards its detail page, its picture file and its gallery page all show it.
        /// </summary>
        [Fact]
        public void MemberPostsALeadOfEachModuleWithAPictureSeenOnlyOnceAudited()
        {
            using (var browser = new Browser())
            {
                NewMember(browser, Unique("lp"));
                // The centre's module choice page links to the posting form, shown here for
                // service.
                Assert.Contains("dis_post_step.aspx?ename=service", browser.Get("/user/infoselect.aspx"));
                // The setting is set to true only for the posts and audits inside the action.
                WithSiteSetting("InsertInfoAuditingType", true, () =>
                {
                    foreach (string module in Modules.Keys)
                    {
                        string title = Unique(module);
                        // p.png is attached as the lead's picture.
                        Assert.EndsWith("/user/dis_post_step_2.aspx?type=success", PostFromCentre(browser, module, LeadForm(module, title), "p.png"));
                        long id = LeadId(module, title);
                        string detail = "/search/sell.aspx?flag=" + module + "&infoid=" + id;
                        // Before the audit the detail page answers with the
                        // not-found-or-not-audited message instead of the lead.
                        Assert.Contains("信息不存在或未通过审核", browser.Get(detail));

                        // Passing the audit needs the table name as well as the id, taken from the
                        // Modules entry.
                        new Auditing().UpdatesAuditing(id, Modules[module][0], AuditingState.Pass);
                        string page = browser.Get(detail);
                        Assert.Contains("<h1>" + title + "</h1>", page);
                        Assert.Contains("内容" + title, page);
                        // The picture URL runs from the first case-insensitive match of
                        // /Upload/<table>/ to the next double quote; with no match IndexOf gives
                        // -1 and Substring throws, which fails the test.
                        string picture = page.Substring(page.IndexOf("/Upload/" + Modules[module][0] + "/", StringComparison.OrdinalIgnoreCase)).Split('"')[0];
                        browser.Get(picture);
                        Assert.Equal(HttpStatusCode.OK, browser.Last.StatusCode);
                        // The gallery is addressed by the fourth Modules entry, for example
                        // selloffer for an offer, and must list the same picture path.
                        Assert.Contains(picture, browser.Get("/search/picture.aspx?flag=" + Modules[module][3] + "&id=" + id));
                    }
                });
                // The success page is also reachable directly and shows the published message.
                Assert.Contains("发布成功", browser.Get("/user/dis_post_step_2.aspx?type=success"));
            }
        }

        /// <summary>
        /// An edit by the owner changes title, category and price and, with edit auditing on, sets
        /// the lead back to waiting; other members can neither open nor save it, and a negotiable
        /// price text is stored as 0.
        /// </summary>
        [Fact]
        public void EditedLeadIsSavedAndWaitsForReviewWhereEditsAreAudited()
        {
            using (var browser = new Browser())
            {
                NewMember(browser, Unique("ed"));
                string title = Unique("offer");
                // The lead is expected to be visible straight after posting, before any edit.
                PostFromCentre(browser, "offer", LeadForm("offer", title));
                long id = LeadId("offer", title);
                Assert.Contains("<h1>" + title + "</h1>", browser.Get("/search/sell.aspx?flag=offer&infoid=" + id));

                string edit = "/user/adv_post.aspx?ename=offer&info_ID=" + id;
                // The edit form is prefilled with the stored title.
                Assert.Contains("value=\"" + title + "\"", browser.Get(edit));
                WithSiteSetting("EditInfoAuditingType", true, () =>
                {
                    // Type 2 moves the lead to another category; the expected SortName below is
                    // the name the test database holds for type 2.
                    var form = LeadForm("offer", title + "改", "2");
                    form["txtsprice"] = "99";
                    Assert.Contains("更新成功", browser.PostMultipart(edit, form, edit, "q.png"));
                });
                // A second member gets the not-found message both for the form and for a post to
                // it, and the title check below shows that post changed nothing.
                using (var other = new Browser())
                {
                    NewMember(other, Unique("eo"));
                    Assert.Contains("信息不存在或已被删除", other.Get(edit));
                    Assert.Contains("信息不存在或已被删除", other.PostMultipart(edit, LeadForm("offer", title + "他"), edit));
                }
                SupplyInfo saved = new Supply().GetItem(id);
                // Comparing one array reports every differing value in a single failure; State is
                // Wait because the edit was saved with edit auditing on.
                Assert.Equal(new object[] { title + "改", 99m, "电子元器件", AuditingState.Wait }, new object[] { saved.Title, saved.Price, saved.SortName, saved.State });
                // The first post had no picture, so the q.png from the edit is the lead's only
                // image attachment.
                Assert.Equal(1, new Attachment().GetDataTable(id, AttachmentItem.Supply, UploadFileType.Image).Rows.Count);
                // The waiting state hides the lead from its detail page again.
                Assert.Contains("未通过审核", browser.Get("/search/sell.aspx?flag=offer&infoid=" + id));
                // This save runs outside WithSiteSetting and keeps the default type 1.
                var negotiable = LeadForm("offer", title + "改");
                negotiable["txtsprice"] = "面议";
                Assert.Contains("更新成功", browser.PostMultipart(edit, negotiable, edit));
                // The non-numeric price text is saved as a price of 0.
                Assert.Equal(0m, new Supply().GetItem(id).Price);
            }
        }

        /// <summary>
        /// A form with an empty title or an empty type is refused, and a second post with an
        /// existing title is answered differently and stores no second row.
        /// </summary>
        [Fact]
        public void EmptyTitleMissingCategoryAndRepeatedTitleAreRefused()
        {
            using (var browser = new Browser())
            {
                NewMember(browser, Unique("rf"));
                Assert.EndsWith("type=defeate", PostFromCentre(browser, "machining", LeadForm("machining", "")));
                string title = Unique("m");
                // Same title as the later successful post, but with no type, so the refusal leaves
                // no row behind.
                Assert.EndsWith("type=defeate", PostFromCentre(browser, "machining", LeadForm("machining", title, "")));
                Assert.EndsWith("type=success", PostFromCentre(browser, "machining", LeadForm("machining", title)));
                // The repeated title redirects with type=yes, and the count below proves only one
                // row exists.
                Assert.EndsWith("type=yes", PostFromCentre(browser, "machining", LeadForm("machining", title)));
                Assert.Equal(1, Convert.ToInt32(Scalar("select count(*) from i_Demand where SD_Title=@p", title)));
                Assert.Contains("发布失败", browser.Get("/user/dis_post_step_2.aspx?type=defeate"));
            }
        }

        /// <summary>
        /// A field defined for a product type and module is shown on the posting form's detail page
        /// with the value the member typed.
        /// </summary>
        [Fact]
        public void CustomFieldsOfTheCategoryAreStoredWithTheLeadAndShown()
        {
            string category = Unique("pt");
            // A new product type is created so the field applies to this test only, and its id is
            // read back by name.
            SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into i_ProductType (PT_Name) values (@p)", new SqlParameter("@p", category));
            long typeId = Convert.ToInt64(Scalar("select PT_ID from i_ProductType where PT_Name=@p", category));
            // Insert returns a positive value on success.
            Assert.True(new Field().Insert(new FieldInfo { TypeId = typeId, ModuleName = "offer", EName = "brand", CName = "品牌", Type = "Text" }) > 0);
            using (var browser = new Browser())
            {
                NewMember(browser, Unique("cf"));
                string title = Unique("f");
                var form = LeadForm("offer", title, typeId.ToString());
                // The field's input is named tb plus its EName, so brand is posted as tbbrand.
                form["tbbrand"] = "飞鸽";
                PostFromCentre(browser, "offer", form);
                string page = browser.Get("/search/sell.aspx?flag=offer&infoid=" + LeadId("offer", title));
                Assert.Contains("品牌", page);
                // The page is HTML-decoded before matching, and the match includes the exact
                // attribute order and the two spaces the page renders.
                Assert.Contains("name=\"tbbrand\" type=\"text\"  value=\"飞鸽\"", WebUtility.HtmlDecode(page));
            }
        }

        /// <summary>
        /// A visitor with no account signs up as a guest in the wizard and posts a service lead
        /// that belongs to the new guest; a person member is refused in the same step.
        /// </summary>
        [Fact]
        public void VisitorSignsUpAsAGuestInTheWizardAndPostsALead()
        {
            using (var browser = new Browser())
            {
                // The wizard's start page links to each module's input page.
                Assert.Contains("post.aspx?module=service", browser.Get("/post.aspx"));
                Assert.Contains("guestusername", browser.Get("/post.aspx?module=service"));
                string name = Unique("gu");
                // The guest sign-up fields are posted to the input page, which answers with the
                // lead form for the chosen module.
                string form = browser.PostMultipart("/post_input.aspx?module=service", new Dictionary<string, string>
                {
                    ["userType"] = "guest", ["guestusername"] = name, ["guestuserpwd"] = "secret1", ["unitname"] = "游客公司",
                    ["linkman"] = "王五", ["telephone"] = "123", ["mobile"] = "456", ["email"] = name + "@example.com"
                }, "/post.aspx?module=service");
                // The hidden module name must reach post_result, so it is copied into the lead
                // form below.
                Assert.Contains("name=\"hidModuleName\" value=\"service\"", form);

                string title = Unique("gs");
                var lead = LeadForm("service", title);
                lead["hidModuleName"] = "service";
                Assert.Contains("信息发布成功", browser.PostMultipart("/post_result.aspx", lead, "/post_input.aspx?module=service", "g.png"));
                long id = LeadId("service", title);
                // The view joining service leads to members gives the guest's name as the owner.
                Assert.Equal(name, Scalar("select U_Name from XYV_ServiceInfo where S_ID=@p", id));
                Assert.Equal(1, new Attachment().GetDataTable(id, AttachmentItem.ServiceInfo, UploadFileType.Image).Rows.Count);
            }
            using (var person = new Browser())
            {
                // NewPerson, from the message page tests, makes a personal rather than business
                // member.
                MessagePagesTests.NewPerson(person, Unique("gp"));
                var lead = LeadForm("service", Unique("gp"));
                lead["hidModuleName"] = "service";
                Assert.Contains("个人会员不能发布商业信息", person.PostMultipart("/post_result.aspx", lead, "/post_input.aspx?module=service"));
            }
        }

        /// <summary>
        /// An exhibition row inserted straight into the database, marked as passed and given one
        /// picture attachment, appears on its detail page and in its gallery; an id of 0 gives the
        /// not-found message.
        /// </summary>
        [Fact]
        public void ExhibitionDetailShowsTheListingAndItsGallery()
        {
            string title = Unique("expo");
            // The row uses member 1 and show type 2, with every date set to now.
            SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into i_ShowInfo (U_ID, SHT_ID, SHI_Title, SHI_Content, SHI_Place, SHI_BeginTime, SHI_EndTime, SHI_InfoEndTime)" +
                " values (1, 2, @p, '展会介绍', '会展中心', getdate(), getdate(), getdate())", new SqlParameter("@p", title));
            long id = Convert.ToInt64(Scalar("select SHI_ID from i_ShowInfo where SHI_Title=@p", title));
            // This is what makes the exhibition visible; without it the detail page would not show
            // it, as the exhibition auditing test shows.
            new Show().AddIsAditing(id, true, "", "");
            // The attachment is tied by table name and id and is stored under the current server's
            // id.
            new Attachment().Insert(new AttachmentInfo { DescTabName = "i_ShowInfo", DescTabID = id, At_Path = "Upload/i_ShowInfo/" + title + ".png",
                At_FileType = "image", S_ID = new DRALEVIA.Business.Server().GetCurrentServerID() }, out long atId);
            using (var browser = new Browser())
            {
                string page = browser.Get("/exhibition/info.aspx?infoid=" + id);
                Assert.Contains("<h1>" + title + "</h1>", page);
                Assert.Contains("会展中心", page);
                // The page shows the name the test database holds for show type 2.
                Assert.Contains("电子展", page);
                Assert.Contains(title + ".png", browser.Get("/search/picture.aspx?flag=exhibition&id=" + id));
                Assert.Contains("信息不存在或已被删除", browser.Get("/exhibition/info.aspx?infoid=0"));
            }
        }

        /// <summary>
        /// A visitor sees another offer of the same owner and type among related products, which
        /// machining leads do not load; the order page serves other members and refuses the owner.
        /// </summary>
        [Fact]
        public void RelatedProductsAndOrderPageShowAnOfferToOtherMembers()
        {
            using (var owner = new Browser())
            using (var buyer = new Browser())
            {
                NewMember(owner, Unique("ow"));
                NewMember(buyer, Unique("by"));
                string first = Unique("o1"), second = Unique("o2");
                // Both offers share type 2, which lets the second one appear as related to the
                // first.
                PostFromCentre(owner, "offer", LeadForm("offer", first, "2"));
                PostFromCentre(owner, "offer", LeadForm("offer", second, "2"));
                long id = LeadId("offer", first);

                string page = buyer.Get("/search/sell.aspx?flag=offer&infoid=" + id);
                // The related list is loaded by a script tag calling the web service with
                // AC=xy003; HtmlDecode turns the &amp; in its src back into & before the URL is
                // requested.
                string related = WebUtility.HtmlDecode(Regex.Match(page, "<script src=\"(/Common/webservice.ashx\\?AC=xy003[^\"]*)\"").Groups[1].Value);
                Assert.Contains("infoid=" + LeadId("offer", second), buyer.Get(related));
                string machining = Unique("m");
                PostFromCentre(owner, "machining", LeadForm("machining", machining, "2"));
                Assert.DoesNotContain("AC=xy003", buyer.Get("/search/sell.aspx?flag=machining&infoid=" + LeadId("machining", machining)));
                Assert.Contains(first, buyer.Get("/search/orderadd.aspx?flag=offer&infoid=" + id));
                // The owner is refused on the order page of their own offer.
                Assert.Contains("您不能订购自己的商品", owner.Get("/search/orderadd.aspx?flag=offer&infoid=" + id));
            }
        }

        /// <summary>
        /// The upload page stores a posted picture as a file and an attachment row, and its delete
        /// call removes both and answers with a placeholder picture.
        /// </summary>
        [Fact]
        public void UploadComponentStoresAndDeletesAPicture()
        {
            using (var browser = new Browser())
            {
                // No member is logged in; the reply is the stored path and the new attachment id,
                // separated by a comma.
                string reply = browser.PostMultipart("/ForUpload.aspx?FilePath=a.png&TabName=i_Supply&photo=one", new Dictionary<string, string>(), null, "a.png");
                string[] parts = reply.Trim().Split(',');
                Assert.StartsWith("Upload/i_Supply/", parts[0]);
                browser.Get("/" + parts[0]);
                Assert.Equal(HttpStatusCode.OK, browser.Last.StatusCode);
                // The photo=one upload is expected to get attachment index 1.
                Assert.Equal(1, new Attachment().GetItem(long.Parse(parts[1])).At_Index);

                // The reply is the template's default picture, which the site ships
                string placeholder = browser.Get("/ForUpload.aspx?flag=delete&At_ID=" + parts[1]).Trim();
                // The placeholder must also be served as a GIF.
                Assert.EndsWith("/images/WelcomeInfro_32.gif", placeholder);
                browser.Get(placeholder);
                Assert.Equal("image/gif", browser.Last.Content.Headers.ContentType.MediaType);
                // Deleting removes the row, so GetItem returns null, and the file then answers
                // 404.
                Assert.Null(new Attachment().GetItem(long.Parse(parts[1])));
                browser.Get("/" + parts[0]);
                Assert.Equal(HttpStatusCode.NotFound, browser.Last.StatusCode);
            }
        }

        /// <summary>
        /// A member marks an offer for the front page of its shop from the offer list, which sets
        /// the row's isshop flag and shows a recommended label in the list.
        /// </summary>
        [Fact]
        public void MemberRecommendsAnOfferToItsShopsFrontPage()
        {
            using (var browser = new Browser())
            {
                NewMember(browser, Unique("rs"));
                string title = Unique("rs");
                PostFromCentre(browser, "offer", LeadForm("offer", title));
                long id = LeadId("offer", title);
                Assert.Contains(title, browser.Get("/user/supplylist.aspx?ename=offer"));
                // The post names the chosen id as SD_ID and presses the button whose value is the
                // recommend text.
                string reply = browser.Post("/user/supplylist.aspx?ename=offer", new Dictionary<string, string> { ["SD_ID"] = id.ToString(), ["Supply"] = "推荐到网店首页" });
                Assert.Contains("您选择中的信息已被推荐到网店", reply);
                Assert.True(Convert.ToBoolean(Scalar("select isshop from i_Supply where SD_ID=@p", id)));
                Assert.Contains("已推荐到网店", browser.Get("/user/supplylist.aspx?ename=offer"));
            }
        }

        /// <summary>
        /// The edit form is prefilled from the stored row, so saving it unchanged must leave eleven
        /// columns exactly as they were; changing items alone changes SD_Flag.
        /// </summary>
        [Fact]
        public void EditFormShowsTheLeadsStoredTypeAndProductCategorySoSavingItUnchangedKeepsThem()
        {
            using (var browser = new Browser())
            {
                long user = NewMember(browser, Unique("et"));
                string category = Unique("分类");
                // A shop product category of this member is inserted, and the posting form must
                // then list it as an option.
                SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into XY_CompanyProductType (UserId, Ptname) values (" + user + ", @p)", new SqlParameter("@p", category));
                string cat = Scalar("select ID from XY_CompanyProductType where Ptname=@p", category).ToString();
                Assert.Contains("\">" + category + "</option>", browser.Get("/user/dis_post_step.aspx?ename=offer"));
                string title = Unique("offer");
                var form = LeadForm("offer", title);
                // items 2 and upt set to the category's id are the values the edit form must
                // select again.
                form["items"] = "2";
                form["upt"] = cat;
                PostFromCentre(browser, "offer", form);
                long id = LeadId("offer", title);
                string columns = "select SD_Title, SD_Description, SD_Flag, PT_ID, SD_EndDate, SD_UseFulDate, SD_Price, SD_Unit, SD_LeastNum, SD_CountNum, companyproducttypeid from i_Supply where SD_ID=@p";
                // The snapshot is taken before the edit so the unchanged save can be compared
                // column by column.
                object[] stored = Row(columns, id);

                string edit = "/user/adv_post.aspx?ename=offer&info_ID=" + id + "&flag=0";
                string page = browser.Get(edit);
                // The onload call carries the stored end date and the validity of 30 posted as
                // rad.
                Assert.Matches(@"^InitEndDate\('[^']+',30\)$", Browser.OnLoad(page));
                // FormFields gives the form as the page would submit it, so posting it back is an
                // unchanged save.
                var fields = Browser.FormFields(page);
                Assert.Equal(new[] { "2", cat }, new[] { fields["items"], fields["upt"] });
                Assert.Contains("更新成功", browser.PostMultipart(edit, fields, edit));
                Assert.Equal(stored, Row(columns, id));
                fields["items"] = "1";
                // With items changed to 1 the stored SD_Flag must follow.
                browser.PostMultipart(edit, fields, edit);
                Assert.Equal(1, Convert.ToInt32(Scalar("select SD_Flag from i_Supply where SD_ID=@p", id)));
            }
        }

        /// <summary>
        /// An investment lead's area is stored as nationwide or as the typed city depending on the
        /// rbcity radio, in the centre, the edit form and the wizard alike.
        /// </summary>
        [Fact]
        public void InvestmentAreaIsNationwideOrTheTypedCityInTheCentreTheEditFormAndTheWizard()
        {
            using (var browser = new Browser())
            {
                NewMember(browser, Unique("ia"));
                string page = browser.Get("/user/dis_post_step.aspx?ename=investment");
                // The radio whose value is empty selects the typed city.
                Assert.Contains("name=\"rbcity\" value=\"\"", page);
                string city = Unique("investment"), nationwide = Unique("investment");
                var form = Browser.FormFields(page);
                form["hidTypeId"] = "1";
                form["infotitle"] = nationwide;
                form["city"] = "深圳";
                // This post keeps the rbcity value FormFields read from the page, so 全国 is stored
                // even though a city is typed.
                PostFromCentre(browser, "investment", form);
                form["infotitle"] = city;
                // Choosing the empty radio makes the typed city the area; the quoted content
                // checks that quotes survive the edit form below.
                form["rbcity"] = "";
                form["dralevia"] = "内容 \"引号\"";
                PostFromCentre(browser, "investment", form);
                string area = "select IBI_Area from i_InviteBusinessmanInfo where IBI_Title=@p";
                Assert.Equal(new object[] { "全国", "深圳" }, new[] { Scalar(area, nationwide), Scalar(area, city) });

                string edit = "/user/adv_post.aspx?ename=investment&info_ID=" + LeadId("investment", city);
                page = browser.Get(edit);
                // The onload call of the edit form ends with the type id and the stored city.
                Assert.EndsWith(",'1','深圳');pageInit();", Browser.OnLoad(page));
                var fields = Browser.FormFields(page);
                Assert.Equal(new[] { "", "深圳" }, new[] { fields["rbcity"], fields["city"] });
                // Saving the form unchanged must keep the city and the content with its quotes.
                Assert.Contains("更新成功", browser.PostMultipart(edit, fields, edit));
                Assert.Equal(new object[] { "深圳", "内容 \"引号\"" }, Row("select IBI_Area, IBI_Content from i_InviteBusinessmanInfo where IBI_Title=@p", city));

                string wizard = Unique("investment");
                fields = Browser.FormFields(browser.Get("/post_input.aspx?module=investment"));
                // In the wizard the area checkbox is 全国 and the city is empty, so posting it
                // unchanged stores nationwide.
                Assert.Equal(new[] { "全国", "" }, new[] { fields["ckarea"], fields["city"] });
                fields["hidTypeId"] = "1";
                fields["infotitle"] = wizard;
                Assert.Contains("信息发布成功", browser.PostMultipart("/post_result.aspx", fields, "/post_input.aspx?module=investment"));
                Assert.Equal("全国", Scalar(area, wizard));
            }
        }

        /// <summary>The inquiry form of a lead or shop page, with the message captcha of the browser.</summary>
        static Dictionary<string, string> Inquiry(Browser browser, string title, string content, string code = null) =>
            new Dictionary<string, string> { ["messtitle"] = title, ["messcontent"] = content, ["vcode"] = code ?? browser.Captcha(true),
                ["companyname"] = "访客公司", ["linkman"] = "王五", ["telephone"] = "0755-1234", ["email"] = "v@example.com" };

        /// <summary>
        /// An inquiry from a person member on a lead page and one from an anonymous visitor on the
        /// shop contact page both reach the poster's inbox, and the poster's reply reaches the
        /// person's inbox.
        /// </summary>
        [Fact]
        public void InquiriesFromALeadAndAShopReachThePosterWhoseReplyReachesTheMember()
        {
            using (var poster = new Browser())
            using (var member = new Browser())
            using (var visitor = new Browser())
            {
                string name = Unique("iq"), title = Unique("o");
                NewMember(poster, name);
                PostFromCentre(poster, "offer", LeadForm("offer", title));
                string lead = "/search/sell.aspx?flag=offer&infoid=" + LeadId("offer", title);
                MessagePagesTests.NewPerson(member, Unique("iqp"));
                string page = member.Get(lead);
                // The lead page prefills the message title and loads the captcha through AC=xy001
                // with value=mess.
                Assert.Contains("name=\"messtitle\" value=\"我对您在", page);
                Assert.Contains("AC=xy001&amp;value=mess", page);
                // A wrong code is refused before the content is checked.
                Assert.Contains("验证码不正确", member.Post(lead, Inquiry(member, "询价" + title, "请报价", "wrong")));
                // Content of a single space counts as empty.
                Assert.Contains("留言标题和内容不能为空", member.Post(lead, Inquiry(member, "询价" + title, " ")));
                Assert.Contains("留言成功", member.Post(lead, Inquiry(member, "询价" + title, "请报价")));

                string contact = "/shop/contact.aspx?u_name=" + name;
                // The shop contact page is open to a visitor who is not logged in.
                Assert.Contains("name=\"linkman\"", visitor.Get(contact));
                Assert.Contains("留言成功", visitor.Post(contact, Inquiry(visitor, "商铺" + title, "想合作")));

                string inbox = poster.Get("/user/receivemessagelist.aspx");
                Assert.Contains("询价" + title, inbox);
                Assert.Contains("商铺" + title, inbox);
                // The detail of the shop message shows the contact name the visitor entered.
                Assert.Contains("王五", poster.Get("/user/receivemessageinfo.aspx?M_ID=" + Scalar("select M_ID from u_Message where M_Title=@p", "商铺" + title)));
                long asked = Convert.ToInt64(Scalar("select M_ID from u_Message where M_Title=@p", "询价" + title));
                Assert.Contains("请报价", poster.Get("/user/receivemessageinfo.aspx?M_ID=" + asked));
                // The reply is posted on the received message's own page.
                Assert.Contains("回复成功", poster.Post("/user/receivemessageinfo.aspx?M_ID=" + asked,
                    new Dictionary<string, string> { ["messageinfotitle"] = "回复：询价" + title, ["rcontent"] = "单价12元" }));
                // The reply shows in the person member's inbox, which is under /person rather than
                // /user.
                Assert.Contains("回复：询价" + title, member.Get("/person/receivemessagelist.aspx"));
            }
        }

        /// <summary>Calls what the page's onload script GetClickNum(module, flag, id, uid) calls (js/leads.js); returns the click number.</summary>
        static string ClickNum(Browser browser, string page)
        {
            // Loading a page does not count a view by itself; the count comes from this call the
            // page makes on load, so the helper repeats it with add=1.
            Assert.Contains("<script src=\"/js/leads.js\"></script>", page);
            // The page is decoded first because the onload attribute holds its quotes encoded; the
            // four quoted arguments are module, flag, id and uid.
            Match m = Regex.Match(WebUtility.HtmlDecode(page), "onload=\"[^\"]*GetClickNum\\('([^']*)','([^']*)','([^']*)','([^']*)'\\)");
            Assert.True(m.Success, "no GetClickNum on load");
            return browser.Get("/Common/webservice.ashx?AC=xy005&module=" + m.Groups[1].Value + "&flag=" + m.Groups[2].Value
                + "&id=" + m.Groups[3].Value + "&uid=" + m.Groups[4].Value + "&add=1");
        }

        /// <summary>
        /// Every fetch of a detail or shop page with its onload call raises that page's stored
        /// click number by one.
        /// </summary>
        [Fact]
        public void EachViewOfALeadOrAShopAddsOneToItsClickNumber()
        {
            using (var poster = new Browser())
            using (var visitor = new Browser())
            {
                string name = Unique("cn"), title = Unique("s");
                long posterId = NewMember(poster, name);
                PostFromCentre(poster, "service", LeadForm("service", title));
                long id = LeadId("service", title);
                foreach (string view in new[] { "1", "2" })
                    Assert.Equal(view, ClickNum(visitor, visitor.Get("/search/buy.aspx?flag=service&infoid=" + id)));
                Assert.Equal(2, Scalar("select S_ClickNum from i_ServiceInfo where S_ID=@p", id));
                // The shop's count is separate from the lead's and starts at 1 for its first view.
                Assert.Equal("1", ClickNum(visitor, visitor.Get("/shop/contact.aspx?u_name=" + name)));
                Assert.Equal(1, Scalar("select U_ClickNum from XYV_Corporation where U_ID=@p", posterId));
            }
        }

        /// <summary>
        /// A visitor sent to the login page from an order page returns to it after logging in and
        /// can place an order that names buyer and owner.
        /// </summary>
        [Fact]
        public void AVisitorSentToLogInComesBackToTheOrderPageAndOrders()
        {
            using (var owner = new Browser())
            using (var buyer = new Browser())
            {
                long ownerId = NewMember(owner, Unique("so"));
                string name = Unique("bu"), title = Unique("o");
                long buyerId;
                // The account is made in its own browser so the buyer browser stays logged out
                // until the login below.
                using (var signup = new Browser())
                    buyerId = NewMember(signup, name);
                PostFromCentre(owner, "offer", LeadForm("offer", title));
                long id = LeadId("offer", title);
                string order = "/search/orderadd.aspx?flag=offer&infoid=" + id;

                buyer.Get(order);
                // The order page redirects to the login page, whose hidden surl field carries the
                // order URL to return to.
                string surl = WebUtility.HtmlDecode(Regex.Match(buyer.Get(buyer.Location), "name=\"surl\" value=\"([^\"]*)\"").Groups[1].Value);
                Assert.EndsWith(order, surl);
                buyer.Post("/login.aspx", new Dictionary<string, string> { ["username"] = name, ["userpwd"] = "secret1", ["surl"] = surl });
                // Logging in with that surl redirects straight back to the order page.
                Assert.EndsWith(order, buyer.Location);
                Assert.Contains("type=\"submit\"", buyer.Get(order));
                Assert.Contains("订单已发送", buyer.Post(order, new Dictionary<string, string>
                    { ["num"] = "5", ["linkman"] = "赵六", ["linktel"] = "0755-8888", ["linkaddress"] = "深圳" }));
                // U_ID is the buyer and UR_ID the owner of the offer.
                var row = SqlHelper.ExecuteTable(CommandType.Text, "select * from u_OrderForm where SD_ID=@p", new SqlParameter("@p", id)).Rows[0];
                Assert.Equal(new object[] { buyerId, ownerId, 5, "赵六", "0755-8888", "深圳" },
                    new[] { row["U_ID"], row["UR_ID"], row["OF_Num"], row["OF_LinkMan"], row["OF_LinkTel"], row["OF_LinkAddress"] });
            }
        }

        /// <summary>
        /// Exhibitions posted from the centre or the wizard wait in the member's auditing list and
        /// stay hidden until an administrator audits them; each is shown only once its own audit
        /// passes.
        /// </summary>
        [Fact]
        public void ExhibitionsPostedByAMemberWaitForTheAuditAndShowOncePassed()
        {
            using (var member = new Browser())
            using (var admin = new AdminPagesTests.Admin())
            {
                NewMember(member, Unique("ex"));
                string first = Unique("展"), second = Unique("展");
                // LeadForm has no exhibition branch, so the show's times, place and sponsor are
                // added here.
                var form = LeadForm("exhibition", first, "2");
                foreach (var f in new[] { "txtbegintime=2030-05-01", "txtendtime=2030-05-03", "txtplace=会展中心", "txtsponsor=主办协会" })
                    form[f.Split('=')[0]] = f.Split('=')[1];
                Assert.Contains("name=\"txtplace\"", member.Get("/user/dis_post_step.aspx?ename=exhibition"));
                Assert.EndsWith("type=success", PostFromCentre(member, "exhibition", form));
                form["infotitle"] = second;
                form["hidModuleName"] = "exhibition";
                // The second exhibition is posted through the wizard.
                Assert.Contains("信息发布成功", member.PostMultipart("/post_result.aspx", form, "/post_input.aspx?module=exhibition"));

                string waiting = member.Get("/user/showisauditing.aspx");
                Assert.Contains(first, waiting);
                Assert.Contains(second, waiting);
                long id = Convert.ToInt64(Scalar("select SHI_ID from i_ShowInfo where SHI_Title=@p", first));
                Assert.Contains("信息不存在或已被删除", member.Get("/exhibition/info.aspx?infoid=" + id));
                // Only the first exhibition is audited, through the admin show page's audit
                // button.
                admin.Open("/xymanage/ShowInfoManage/ShowInfoShow.aspx?SHI_ID=" + id);
                admin.Submit("btAuditing");
                string page = member.Get("/exhibition/info.aspx?infoid=" + id);
                Assert.Contains("<h1>" + first + "</h1>", page);
                Assert.Contains("2030", page);
                Assert.Contains("主办：主办协会", page);
                // The second, still unaudited, stays hidden.
                Assert.Contains("信息不存在或已被删除", member.Get("/exhibition/info.aspx?infoid=" + Scalar("select SHI_ID from i_ShowInfo where SHI_Title=@p", second)));
            }
        }

        /// <summary>
        /// The buy detail page shows a machining lead posted with items set to 2.
        /// </summary>
        [Fact]
        public void BuyPageShowsAMachiningLead()
        {
            using (var browser = new Browser())
            {
                NewMember(browser, Unique("bp"));
                string title = Unique("m");
                var form = LeadForm("machining", title);
                form["items"] = "2";
                PostFromCentre(browser, "machining", form);
                Assert.Contains("<h1>" + title + "</h1>", browser.Get("/search/buy.aspx?flag=machining&infoid=" + LeadId("machining", title)));
            }
        }
    }
}
