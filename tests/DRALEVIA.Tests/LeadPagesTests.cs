using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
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

        static long LeadId(string module, string title) =>
            Convert.ToInt64(Scalar("select " + Modules[module][1] + " from " + Modules[module][0] + " where " + Modules[module][2] + "=@p", title));

        /// <summary>The lead form's fields for a module, as dis_post_step, post_result and adv_post read them.</summary>
        static Dictionary<string, string> LeadForm(string module, string title, string typeId = "1")
        {
            var form = new Dictionary<string, string> { ["hidTypeId"] = typeId, ["infotitle"] = title, ["dralevia"] = "内容" + title, ["items"] = "1", ["rad"] = "30" };
            if (module == "offer")
                foreach (var f in new[] { "txtsprice=12", "txtsunit=台", "txtssmallnum=2", "txtscountnum=50", "upt=0" })
                    form[f.Split('=')[0]] = f.Split('=')[1];
            if (module == "machining")
                foreach (var f in new[] { "txtcprice=8", "txtcunit=件", "txtcsmallnum=1", "txtccountnum=9" })
                    form[f.Split('=')[0]] = f.Split('=')[1];
            if (module == "investment")
                foreach (var f in new[] { "city=深圳", "txtbrand=老牌子", "txtdemand=有渠道", "txtsupport=给广告", "pageurl=http://example.com/" })
                    form[f.Split('=')[0]] = f.Split('=')[1];
            return form;
        }

        /// <summary>Posts a lead from the member centre; returns where the page sends the member.</summary>
        static string PostFromCentre(Browser browser, string module, Dictionary<string, string> form, string picture = null)
        {
            string page = "/user/dis_post_step.aspx?ename=" + module;
            Assert.Contains("name=\"infotitle\"", browser.Get(page));
            browser.PostMultipart(page, form, page, picture);
            return browser.Location;
        }

        [Fact]
        public void MemberPostsALeadOfEachModuleWithAPictureSeenOnlyOnceAudited()
        {
            using (var browser = new Browser())
            {
                NewMember(browser, Unique("lp"));
                Assert.Contains("dis_post_step.aspx?ename=service", browser.Get("/user/infoselect.aspx"));
                WithSiteSetting("InsertInfoAuditingType", true, () =>
                {
                    foreach (string module in Modules.Keys)
                    {
                        string title = Unique(module);
                        Assert.EndsWith("/user/dis_post_step_2.aspx?type=success", PostFromCentre(browser, module, LeadForm(module, title), "p.png"));
                        long id = LeadId(module, title);
                        string detail = "/search/sell.aspx?flag=" + module + "&infoid=" + id;
                        Assert.Contains("信息不存在或未通过审核", browser.Get(detail));

                        new Auditing().UpdatesAuditing(id, Modules[module][0], AuditingState.Pass);
                        string page = browser.Get(detail);
                        Assert.Contains("<h1>" + title + "</h1>", page);
                        Assert.Contains("内容" + title, page);
                        string picture = page.Substring(page.IndexOf("/Upload/" + Modules[module][0] + "/", StringComparison.OrdinalIgnoreCase)).Split('"')[0];
                        browser.Get(picture);
                        Assert.Equal(HttpStatusCode.OK, browser.Last.StatusCode);
                        Assert.Contains(picture, browser.Get("/search/picture.aspx?flag=" + Modules[module][3] + "&id=" + id));
                    }
                });
                Assert.Contains("发布成功", browser.Get("/user/dis_post_step_2.aspx?type=success"));
            }
        }

        [Fact]
        public void EditedLeadIsSavedAndWaitsForReviewWhereEditsAreAudited()
        {
            using (var browser = new Browser())
            {
                NewMember(browser, Unique("ed"));
                string title = Unique("offer");
                PostFromCentre(browser, "offer", LeadForm("offer", title));
                long id = LeadId("offer", title);
                Assert.Contains("<h1>" + title + "</h1>", browser.Get("/search/sell.aspx?flag=offer&infoid=" + id));

                string edit = "/user/adv_post.aspx?ename=offer&info_ID=" + id;
                Assert.Contains("value=\"" + title + "\"", browser.Get(edit));
                WithSiteSetting("EditInfoAuditingType", true, () =>
                {
                    var form = LeadForm("offer", title + "改", "2");
                    form["txtsprice"] = "99";
                    Assert.Contains("更新成功", browser.PostMultipart(edit, form, edit, "q.png"));
                });
                SupplyInfo saved = new Supply().GetItem(id);
                Assert.Equal(new object[] { title + "改", 99m, "电子元器件", AuditingState.Wait }, new object[] { saved.Title, saved.Price, saved.SortName, saved.State });
                Assert.Equal(1, new Attachment().GetDataTable(id, AttachmentItem.Supply, UploadFileType.Image).Rows.Count);
                Assert.Contains("未通过审核", browser.Get("/search/sell.aspx?flag=offer&infoid=" + id));
            }
        }

        [Fact]
        public void EmptyTitleMissingCategoryAndRepeatedTitleAreRefused()
        {
            using (var browser = new Browser())
            {
                NewMember(browser, Unique("rf"));
                Assert.EndsWith("type=defeate", PostFromCentre(browser, "machining", LeadForm("machining", "")));
                string title = Unique("m");
                Assert.EndsWith("type=defeate", PostFromCentre(browser, "machining", LeadForm("machining", title, "")));
                Assert.EndsWith("type=success", PostFromCentre(browser, "machining", LeadForm("machining", title)));
                Assert.EndsWith("type=yes", PostFromCentre(browser, "machining", LeadForm("machining", title)));
                Assert.Equal(1, Convert.ToInt32(Scalar("select count(*) from i_Demand where SD_Title=@p", title)));
                Assert.Contains("发布失败", browser.Get("/user/dis_post_step_2.aspx?type=defeate"));
            }
        }

        [Fact]
        public void CustomFieldsOfTheCategoryAreStoredWithTheLeadAndShown()
        {
            string category = Unique("pt");
            SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into i_ProductType (PT_Name) values (@p)", new SqlParameter("@p", category));
            long typeId = Convert.ToInt64(Scalar("select PT_ID from i_ProductType where PT_Name=@p", category));
            Assert.True(new Field().Insert(new FieldInfo { TypeId = typeId, ModuleName = "offer", EName = "brand", CName = "品牌", Type = "Text" }) > 0);
            using (var browser = new Browser())
            {
                NewMember(browser, Unique("cf"));
                string title = Unique("f");
                var form = LeadForm("offer", title, typeId.ToString());
                form["tbbrand"] = "飞鸽";
                PostFromCentre(browser, "offer", form);
                string page = browser.Get("/search/sell.aspx?flag=offer&infoid=" + LeadId("offer", title));
                Assert.Contains("品牌", page);
                Assert.Contains("name=\"tbbrand\" type=\"text\"  value=\"飞鸽\"", WebUtility.HtmlDecode(page));
            }
        }

        [Fact]
        public void VisitorSignsUpAsAGuestInTheWizardAndPostsALead()
        {
            using (var browser = new Browser())
            {
                Assert.Contains("post.aspx?module=service", browser.Get("/post.aspx"));
                Assert.Contains("guestusername", browser.Get("/post.aspx?module=service"));
                string name = Unique("gu");
                string form = browser.PostMultipart("/post_input.aspx?module=service", new Dictionary<string, string>
                {
                    ["userType"] = "guest", ["guestusername"] = name, ["guestuserpwd"] = "secret1", ["unitname"] = "游客公司",
                    ["linkman"] = "王五", ["telephone"] = "123", ["mobile"] = "456", ["email"] = name + "@example.com"
                }, "/post.aspx?module=service");
                Assert.Contains("name=\"hidModuleName\" value=\"service\"", form);

                string title = Unique("gs");
                var lead = LeadForm("service", title);
                lead["hidModuleName"] = "service";
                Assert.Contains("信息发布成功", browser.PostMultipart("/post_result.aspx", lead, "/post_input.aspx?module=service", "g.png"));
                long id = LeadId("service", title);
                Assert.Equal(name, Scalar("select U_Name from XYV_ServiceInfo where S_ID=@p", id));
                Assert.Equal(1, new Attachment().GetDataTable(id, AttachmentItem.ServiceInfo, UploadFileType.Image).Rows.Count);
            }
        }

        [Fact]
        public void ExhibitionDetailShowsTheListingAndItsGallery()
        {
            string title = Unique("expo");
            SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into i_ShowInfo (U_ID, SHT_ID, SHI_Title, SHI_Content, SHI_Place, SHI_BeginTime, SHI_EndTime, SHI_InfoEndTime)" +
                " values (1, 2, @p, '展会介绍', '会展中心', getdate(), getdate(), getdate())", new SqlParameter("@p", title));
            long id = Convert.ToInt64(Scalar("select SHI_ID from i_ShowInfo where SHI_Title=@p", title));
            new Show().AddIsAditing(id, true, "", "");
            new Attachment().Insert(new AttachmentInfo { DescTabName = "i_ShowInfo", DescTabID = id, At_Path = "Upload/i_ShowInfo/" + title + ".png",
                At_FileType = "image", S_ID = new DRALEVIA.Business.Server().GetCurrentServerID() }, out long atId);
            using (var browser = new Browser())
            {
                string page = browser.Get("/exhibition/info.aspx?infoid=" + id);
                Assert.Contains("<h1>" + title + "</h1>", page);
                Assert.Contains("会展中心", page);
                Assert.Contains("电子展", page);
                Assert.Contains(title + ".png", browser.Get("/search/picture.aspx?flag=exhibition&id=" + id));
                Assert.Contains("信息不存在或已被删除", browser.Get("/exhibition/info.aspx?infoid=0"));
            }
        }

        [Fact]
        public void RelatedProductsAndOrderPageShowAnOfferToOtherMembers()
        {
            using (var owner = new Browser())
            using (var buyer = new Browser())
            {
                NewMember(owner, Unique("ow"));
                NewMember(buyer, Unique("by"));
                string first = Unique("o1"), second = Unique("o2");
                PostFromCentre(owner, "offer", LeadForm("offer", first, "2"));
                PostFromCentre(owner, "offer", LeadForm("offer", second, "2"));
                long id = LeadId("offer", first);

                Assert.Contains("infoid=" + LeadId("offer", second), buyer.Get("/Common/webservice.ashx?AC=xy003&InfoID=" + id));
                Assert.Contains(first, buyer.Get("/search/orderadd.aspx?flag=offer&infoid=" + id));
                Assert.Contains("您不能订购自己的商品", owner.Get("/search/orderadd.aspx?flag=offer&infoid=" + id));
            }
        }

        [Fact]
        public void UploadComponentStoresAndDeletesAPicture()
        {
            using (var browser = new Browser())
            {
                string reply = browser.PostMultipart("/ForUpload.aspx?FilePath=a.png&TabName=i_Supply&photo=one", new Dictionary<string, string>(), null, "a.png");
                string[] parts = reply.Trim().Split(',');
                Assert.StartsWith("Upload/i_Supply/", parts[0]);
                browser.Get("/" + parts[0]);
                Assert.Equal(HttpStatusCode.OK, browser.Last.StatusCode);
                Assert.Equal(1, new Attachment().GetItem(long.Parse(parts[1])).At_Index);

                // The reply is the template's default picture, which the site ships
                string placeholder = browser.Get("/ForUpload.aspx?flag=delete&At_ID=" + parts[1]).Trim();
                Assert.EndsWith("/images/WelcomeInfro_32.gif", placeholder);
                browser.Get(placeholder);
                Assert.Equal("image/gif", browser.Last.Content.Headers.ContentType.MediaType);
                Assert.Null(new Attachment().GetItem(long.Parse(parts[1])));
                browser.Get("/" + parts[0]);
                Assert.Equal(HttpStatusCode.NotFound, browser.Last.StatusCode);
            }
        }
    }
}
