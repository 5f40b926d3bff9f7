/*
 * Tests company-member pages and public shop pages against the started site, from the member's,
 * another member's or an anonymous visitor's side. Data is seeded by posting the member forms or
 * inserting rows directly. Sql sends one parameter named @p, NewGrade builds a member grade with
 * chosen rights, and Approved inserts an information row and passes it through review. Visitor
 * fetches a page as a fresh anonymous browser. Assertions then check returned HTML, redirects and
 * stored rows. The xUnit collection keeps these tests from running in parallel with other tests in
 * "webinfo.config", which share site settings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DRALEVIA.Business;
using DRALEVIA.Core.Data;
using DRALEVIA.Model;
using Xunit;
using static DRALEVIA.Tests.TestData;

namespace DRALEVIA.Tests
{
    /// <summary>Company profile, certificates, friend links, product categories, shop template, the company
    /// directory's contact unlocking and the shop pages on the started site.</summary>
    // New certificates and leads pass review only while InsertInfoAuditingType is false (LeadPagesTests changes it)
    [Collection("webinfo.config")]
    public class ShopPagesTests
    {
        static void Sql(string sql, object p) => SqlHelper.ExecuteNonQuery(CommandType.Text, sql, new SqlParameter("@p", p));

        /// <summary>A new member grade whose rights row sets the given columns to the given values.</summary>
        internal static int NewGrade(string columns, string values)
        {
            // The unique grade name lets the generated UG_ID be read back by name.
            string grade = Unique("grade");
            Sql("insert into u_UserGrade (UG_Name) values (@p)", grade);
            int gradeId = Convert.ToInt32(Scalar("select UG_ID from u_UserGrade where UG_Name=@p", grade));
            // columns and values are inserted after UG_ID as given; NewGrade("UGP_SeeContactsNum",
            // "1") gives the new grade a rights row with that column set to 1.
            Sql("insert into u_UserGradePopedom (UG_ID, " + columns + ") values (@p, " + values + ")", gradeId);
            return gradeId;
        }

        static string Visitor(string path)
        {
            // A new Browser per call, never logged in and disposed after the single GET.
            using (var visitor = new Browser())
                return visitor.Get(path);
        }

        /// <summary>Inserts a row and marks it approved; returns its id.</summary>
        static long Approved(string table, string key, string titleColumn, string title, string columns, string values)
        {
            // The title column is appended last and takes @p, so values must list the other
            // columns in the same order as columns; example: "U_ID, SD_EndDate" with "5,
            // getdate()".
            Sql("insert into " + table + " (" + columns + ", " + titleColumn + ") values (" + values + ", @p)", title);
            // The id is looked up by title, which must be unique in the table for the right row to
            // be found.
            long id = Convert.ToInt64(Scalar("select " + key + " from " + table + " where " + titleColumn + "=@p", title));
            new Auditing().UpdatesAuditing(id, table, AuditingState.Pass);
            return id;
        }

        /// <summary>
        /// A member edits both profile forms; the company name, introduction and phone then show on
        /// the public profile and shop, and an unknown shop name gives 该商铺不存在.
        /// </summary>
        [Fact]
        public void CompanyMemberFillsInItsProfileThatAVisitorSeesOnItsProfileAndShop()
        {
            string name = Unique("sp"), company = Unique("公司");
            long id;
            using (var member = new Browser())
            {
                id = NewMember(member, name);
                // Registration stores "公司" plus the user name as the company name shown on the
                // profile form.
                Assert.Contains("公司" + name, member.Get("/user/registerinfo.aspx"));
                // Where the site reviews members (UserRegisterAuditingType false), an edited profile waits for the administrator again
                WithSiteSetting("UserRegisterAuditingType", false, () =>
                {
                    Assert.Contains("资料完善成功", member.Post("/user/edituserinfo.aspx", new Dictionary<string, string>
                    {
                        ["companyname"] = company, ["linkman"] = "王五", ["sext"] = "1", ["telephone"] = "0755-7654321", ["email"] = name + "@example.com",
                        ["areatypeid"] = "20101", ["txtarea"] = "科技园", ["supplyorbuy"] = "1", ["supplyproduct"] = "机床,刀具"
                    }));
                    Assert.Contains("没有通过审核", member.Get("/user/certificatelist.aspx"));
                });
                // The second form holds the introduction, founding year, business type and staff
                // count.
                Assert.Contains("资料完善成功", member.Post("/user/edituserinfomore.aspx", new Dictionary<string, string>
                {
                    ["lbjianjie"] = "简介" + name, ["companynian"] = "2001", ["modetype"] = "生产型", ["employeetotal"] = "50"
                }));
                Assert.Contains("0755-7654321", member.Get("/user/registerinfo.aspx"));
            }

            string info = Visitor("/company/info.aspx?ui=" + id);
            Assert.Contains(company, info);
            Assert.Contains("简介" + name, info);
            Assert.Contains("0755-7654321", info);
            string shop = Visitor("/shop/introduction.aspx?u_name=" + name);
            Assert.Contains(company, shop);
            Assert.Contains("简介" + name, shop);
            Assert.Contains("该商铺不存在", Visitor("/shop/introduction.aspx?u_name=" + Unique("none")));
        }

        /// <summary>
        /// Contacts appear to the owner and to an anonymous visitor, but a member whose grade lacks
        /// contact rights sees 您的会员等级不能查看 instead.
        /// </summary>
        [Fact]
        public void ProfileShowsContactsToGuestsAndTheCompanyButNotToAMemberOfAGradeWithoutContactRights()
        {
            long id;
            using (var owner = new Browser())
            {
                id = NewMember(owner, Unique("so"));
                Assert.Contains("联系人 张三", owner.Get("/company/info.aspx?ui=" + id));
            }
            Assert.Contains("联系人 张三", Visitor("/company/info.aspx?ui=" + id));
            using (var member = new Browser())
            {
                long memberId = NewMember(member, Unique("sm"));
                string page = member.Get("/company/info.aspx?ui=" + id);
                Assert.DoesNotContain("联系人 张三", page);
                Assert.Contains("您的会员等级不能查看", page);
                // the grade is read from the account, so a new grade that may see company contacts, if no other, counts without logging in again
                Sql("update u_User set UG_ID=" + NewGrade("UGP_IsCompanyLinkMathod", "1") + " where U_ID=@p", memberId);
                Assert.Contains("联系人 张三", member.Get("/company/info.aspx?ui=" + id));
            }
        }

        /// <summary>
        /// A certificate is added with an image, edited by its owner but not by another member,
        /// hidden from the shop and then deleted.
        /// </summary>
        [Fact]
        public void MemberAddsEditsHidesAndDeletesACertificateShownInItsShop()
        {
            string name = Unique("sc"), cert = Unique("证书");
            using (var member = new Browser())
            {
                NewMember(member, name);
                var form = new Dictionary<string, string> { ["txtname"] = cert, ["txtorgan"] = "质检局", ["txttype"] = "1", ["txtbegin"] = "2020-01-01", ["txtupto"] = "2030-01-01" };
                // The certificate is posted as multipart with the file cert.png; its image is
                // later served under /Upload/u_Certificate/.
                Assert.Contains("添加成功", member.PostMultipart("/user/certificateadd.aspx", form, null, "cert.png"));
                long ce = Convert.ToInt64(Scalar("select CE_ID from u_Certificate where CE_Name=@p", cert));
                Assert.Contains(cert, member.Get("/user/certificatelist.aspx"));
                string cred = Visitor("/shop/cred.aspx?u_name=" + name);
                Assert.Contains(cert, cred);
                Assert.Contains("/Upload/u_Certificate/", cred);

                form["txtname"] = cert + "改";
                form["txttype"] = "2";
                Assert.Contains("修改成功", member.PostMultipart("/user/certificateinfo.aspx?ce_id=" + ce, form));
                Assert.Contains("value=\"" + cert + "改\"", member.Get("/user/certificateinfo.aspx?ce_id=" + ce));
                using (var other = new Browser())
                {
                    NewMember(other, Unique("sc"));
                    form["txtname"] = cert + "他";
                    // Another member posting to this certificate's id is refused with 修改失败.
                    Assert.Contains("修改失败", other.PostMultipart("/user/certificateinfo.aspx?ce_id=" + ce, form));
                }

                // isSetPause=notopen keeps the row but removes the certificate from the public
                // shop page.
                member.Post("/user/certificatelist.aspx", new Dictionary<string, string> { ["sd_id"] = ce.ToString(), ["isSetPause"] = "notopen" });
                Assert.DoesNotContain(cert, Visitor("/shop/cred.aspx?u_name=" + name));
                // isDelete=Delete removes the row itself.
                member.Post("/user/certificatelist.aspx", new Dictionary<string, string> { ["sd_id"] = ce.ToString(), ["isDelete"] = "Delete" });
                Assert.Equal(0, Convert.ToInt32(Scalar("select count(*) from u_Certificate where CE_ID=@p", ce)));
            }
        }

        [Fact]
        public void MemberAddsEditsAndDeletesAFriendLinkShownInItsShop()
        {
            string name = Unique("sf"), site = Unique("站点");
            using (var member = new Browser())
            {
                NewMember(member, name);
                member.Post("/user/userfirendlinkedit.aspx", new Dictionary<string, string> { ["SiteName"] = site, ["Url"] = "http://example.com/", ["LogoUrl"] = "" });
                // Saving a new link redirects to the member's link list.
                Assert.Equal("/user/userfirendlink.aspx", member.Location);
                Assert.Contains(site, member.Get("/user/userfirendlink.aspx"));
                string link = Scalar("select LinkId from XY_UserFirendLink where SiteName=@p", site).ToString();

                var edit = new Dictionary<string, string> { ["SiteName"] = site + "改", ["Url"] = "http://example.org/", ["LogoUrl"] = "" };
                using (var other = new Browser())
                {
                    NewMember(other, Unique("sf"));
                    // Another member's edit to this LinkId is not checked for a message; the next
                    // assertion shows the name unchanged.
                    other.Post("/user/userfirendlinkadd.aspx?LinkId=" + link, edit);
                }
                // The closing quote makes this match only the unedited name, not site plus 改.
                Assert.Contains(site + "\"", member.Get("/user/userfirendlinkadd.aspx?LinkId=" + link));
                member.Post("/user/userfirendlinkadd.aspx?LinkId=" + link, edit);
                Assert.Equal("/user/userfirendlink.aspx", member.Location);
                string shop = Visitor("/shop/introduction.aspx?u_name=" + name);
                Assert.Contains("<a href=\"http://example.org/\">" + site + "改</a>", shop);

                // Posting sd_id to the list deletes the link, and the shop no longer shows it.
                Assert.Contains("删除成功", member.Post("/user/userfirendlink.aspx", new Dictionary<string, string> { ["sd_id"] = link }));
                Assert.DoesNotContain(site, Visitor("/shop/introduction.aspx?u_name=" + name));
            }
        }

        [Fact]
        public void MemberWithShopRightsKeepsProductCategoriesThatFilterItsShopProducts()
        {
            string name = Unique("st"), category = Unique("分类"), offer = Unique("offer");
            using (var member = new Browser())
            {
                NewMember(member, name);
                // The member's starting grade gets the 高级用户 message; moving it to grade 2 opens
                // category management.
                Assert.Contains("此功能对高级用户开放", member.Get("/user/companyproducttype.aspx"));
                Sql("update u_User set UG_ID=2 where U_Name=@p", name);

                Assert.Contains("添加/修改成功", member.Post("/user/companyproducttypeadd.aspx", new Dictionary<string, string> { ["name"] = category }));
                // A duplicate name is refused on add; renaming the second category to the first's
                // name on edit is refused too.
                Assert.Contains("分类名称不能重复", member.Post("/user/companyproducttypeadd.aspx", new Dictionary<string, string> { ["name"] = category }));
                Assert.Contains("添加/修改成功", member.Post("/user/companyproducttypeadd.aspx", new Dictionary<string, string> { ["name"] = category + "二" }));
                string cat = Scalar("select ID from XY_CompanyProductType where Ptname=@p", category).ToString();
                string empty = Scalar("select ID from XY_CompanyProductType where Ptname=@p", category + "二").ToString();
                Assert.Contains("分类名称不能重复", member.Post("/user/companyproducttypeadd.aspx?id=" + empty, new Dictionary<string, string> { ["name"] = category }));

                var lead = new Dictionary<string, string> { ["hidTypeId"] = "1", ["infotitle"] = offer, ["dralevia"] = "内容", ["items"] = "1", ["rad"] = "30",
                    ["txtsprice"] = "12", ["txtsunit"] = "台", ["txtssmallnum"] = "2", ["txtscountnum"] = "50", ["upt"] = cat };
                // The lead is posted under category cat (the upt field) so the shop filter and the
                // category count have an item.
                member.PostMultipart("/user/dis_post_step.aspx?ename=offer", lead, "/user/dis_post_step.aspx?ename=offer");
                // The test requests stat=yes before expecting the category count to read (1).
                member.Get("/user/companyproducttype.aspx?stat=yes");
                Assert.Contains(category + "（1）", member.Get("/user/companyproducttype.aspx"));

                string shop = Visitor("/shop/product.aspx?u_name=" + name + "&typeid=" + cat);
                Assert.Contains("typeid=" + cat + "\">" + category + "</a>", shop);
                Assert.Contains(offer, shop);
                Assert.DoesNotContain(offer, Visitor("/shop/product.aspx?u_name=" + name + "&typeid=" + empty));

                // A category holding a lead cannot be deleted; the empty one can, after which a
                // redirect follows.
                Assert.Contains("请先删除相关分类下的信息", member.Post("/user/companyproducttype.aspx", new Dictionary<string, string> { ["sd_id"] = cat, ["new"] = "删除" }));
                member.Post("/user/companyproducttype.aspx", new Dictionary<string, string> { ["sd_id"] = empty, ["new"] = "删除" });
                Assert.Equal("/user/companyproducttype.aspx", member.Location);
                // "like category%" matches both category and category plus 二, so a count of 1
                // shows only the empty one was removed.
                Assert.Equal(1, Convert.ToInt32(Scalar("select count(*) from XY_CompanyProductType where Ptname like @p", category + "%")));
            }
        }

        /// <summary>
        /// Choosing the template, saving an announcement and uploading a banner and image all show
        /// on the public contact page.
        /// </summary>
        [Fact]
        public void MemberPicksTheShippedTemplateAndSetsAnnouncementBannerAndImageSeenInItsShop()
        {
            string name = Unique("sa"), notice = Unique("公告");
            using (var member = new Browser())
            {
                long id = NewMember(member, name);
                Assert.Contains("value=\"default\"", member.Get("/user/selectshoptemp.aspx"));
                Assert.Contains("选择网店模板成功", member.Post("/user/selectshoptemp.aspx", new Dictionary<string, string> { ["tempname"] = "default" }));
                Assert.Contains("value=\"default\" checked", member.Get("/user/selectshoptemp.aspx"));
                Assert.Contains("更新成功", member.Post("/user/userannounce.aspx", new Dictionary<string, string> { ["Content"] = notice }));
                Assert.Contains(notice, member.Get("/user/userannounce.aspx"));
                // A 601-character announcement is refused with 操作失败.
                Assert.Contains("操作失败", member.Post("/user/userannounce.aspx", new Dictionary<string, string> { ["Content"] = new string('长', 601) }));
                member.PostMultipart("/user/uploadbanner.aspx", new Dictionary<string, string>(), null, "banner.png");
                member.PostMultipart("/user/uploadimage.aspx", new Dictionary<string, string>(), null, "image.png");
                Assert.Contains("/Upload/u_User/", member.Get("/user/uploadimage.aspx"));

                string shop = Visitor("/shop/contact.aspx?u_name=" + name);
                // The shop page loads the stylesheet of the chosen default template.
                Assert.Contains("/templates/default/shop/default/style.css", shop);
                Assert.Contains(notice, shop);
                Assert.Contains("/Upload/u_banner/", shop);
                Assert.Contains("company/info.aspx?ui=" + id, shop);
            }
        }

        /// <summary>
        /// A grade allowing one contact view lets the member unlock one company; a second is
        /// refused, while the unlocked one stays viewable.
        /// </summary>
        [Fact]
        public void MemberUnlocksCompanyContactsUntilItsGradesQuotaIsSpent()
        {
            string first = Unique("sq"), second = Unique("sq");
            long firstId, secondId;
            using (var a = new Browser())
                firstId = NewMember(a, first);
            using (var c = new Browser())
                secondId = NewMember(c, second);
            int gradeId = NewGrade("UGP_SeeContactsNum", "1");
            using (var member = new Browser())
            {
                long id = NewMember(member, Unique("sq"));
                Sql("update u_User set UG_ID=" + gradeId + " where U_ID=@p", id);
                // Searching by the first company's name links to its companysee page.
                Assert.Contains("companysee.aspx?seeuid=" + firstId, member.Post("/user/companys.aspx", new Dictionary<string, string> { ["key"] = first }));
                // The company is not on the member's list until its contacts have been viewed.
                Assert.DoesNotContain("公司" + first, member.Get("/user/companys.aspx"));
                Assert.Contains("联系人 张三", member.Get("/user/companysee.aspx?seeuid=" + firstId));
                // Viewing the contacts adds the company to the list and uses the grade's quota of
                // 1.
                Assert.Contains("公司" + first, member.Get("/user/companys.aspx"));
                Assert.Contains("查看联系信息的数量已用完", member.Get("/user/companysee.aspx?seeuid=" + secondId));
                // Seeing an already unlocked company again still works after the quota is spent.
                Assert.Contains("联系人 张三", member.Get("/user/companysee.aspx?seeuid=" + firstId));
            }
        }

        /// <summary>
        /// Approved leads, brands, jobs and company news of one member appear on that member's shop
        /// pages.
        /// </summary>
        [Fact]
        public void VisitorSeesTheShopsLeadsBrandsExhibitionsNewsAndJobs()
        {
            string name = Unique("sv"), t = Unique("t");
            using (var member = new Browser())
            {
                long u = NewMember(member, name);
                // Shared values for U_ID and the end date column of each information table.
                string ids = u + ", getdate()";
                Approved("i_Supply", "SD_ID", "SD_Title", t + "offer", "U_ID, SD_EndDate", ids);
                Approved("i_Demand", "SD_ID", "SD_Title", t + "machining", "U_ID, SD_EndDate", ids);
                Approved("i_InviteBusinessmanInfo", "IBI_ID", "IBI_Title", t + "investment", "U_ID, IBI_EndTime", ids);
                Approved("i_ServiceInfo", "S_ID", "S_Title", t + "service", "U_ID, S_EndTime", ids);
                // Exhibitions take three dates, so two more getdate() values follow.
                Approved("i_ShowInfo", "SHI_ID", "SHI_Title", t + "exhibition", "U_ID, SHI_BeginTime, SHI_EndTime, SHI_InfoEndTime", ids + ", getdate(), getdate()");
                long brand = Approved("u_Barnd", "B_ID", "B_Type", t + "brand", "U_ID, B_Remark", u + ", '品牌介绍'");
                long job = Approved("i_Engageinfo", "EI_ID", "EI_Job", t + "job", "U_ID, EI_Request", u + ", '熟悉机床'");
                // A second job with only U_ID set; the job detail page below lists it alongside
                // the first job.
                Approved("i_Engageinfo", "EI_ID", "EI_Job", t + "job2", "U_ID", u.ToString());
                Sql("insert into u_News (U_ID, N_title, N_content) values (" + u + ", @p, '新闻内容')", t + "news");
                string news = Scalar("select N_ID from u_News where N_title=@p", t + "news").ToString();

                // Each page name is also the title suffix, so t plus the page name is the row
                // shown on that page.
                foreach (string page in new[] { "offer", "machining", "investment", "service", "exhibition" })
                {
                    string shown = Visitor("/shop/" + page + ".aspx?u_name=" + name);
                    Assert.Contains(t + page, shown);
                    Assert.Contains("class=\"shopnav\"", shown);
                }
                Assert.Contains(t + "brand", Visitor("/shop/brandlist.aspx?u_name=" + name));
                Assert.Contains("品牌介绍", Visitor("/shop/brandinfo.aspx?u_name=" + name + "&id=" + brand));
                Assert.Contains(t + "news", Visitor("/shop/newslist.aspx?u_name=" + name));
                Assert.Contains("新闻内容", Visitor("/shop/newsinfo.aspx?u_name=" + name + "&id=" + news));
                Assert.Contains(t + "job2", Visitor("/shop/joblist.aspx?u_name=" + name));
                string detail = Visitor("/shop/job.aspx?u_name=" + name + "&id=" + job);
                Assert.Contains("熟悉机床", detail);
                Assert.Contains(t + "job2", detail);
                // id=0 matches no job and gives 信息不存在或已经被删除.
                Assert.Contains("信息不存在或已经被删除", Visitor("/shop/job.aspx?u_name=" + name + "&id=0"));
                Assert.Contains("<img src=\"" + u + "\">", Visitor("/shop/certificateinfo.aspx?u_name=" + name + "&id=" + u));
            }
        }

        /// <summary>
        /// Both profile forms must prefill every stored value, so posting them back unchanged
        /// leaves the u_userinfo row identical, while a single edited field is saved.
        /// </summary>
        [Fact]
        public void ProfileFormsShowTheStoredProfileSoSavingThemUnchangedKeepsIt()
        {
            using (var member = new Browser())
            {
                long id = NewMember(member, Unique("pf"));
                Assert.Contains("资料完善成功", member.Post("/user/edituserinfo.aspx", new Dictionary<string, string>
                {
                    ["companyname"] = Unique("公司"), ["companyid"] = "2", ["utype"] = "O'Brien私营", ["linkman"] = "王五", ["sext"] = "0", ["section"] = "销售部",
                    ["post"] = "经理", ["telephone"] = "0755-1", ["fax"] = "0755-2", ["lbMobile"] = "139", ["email"] = Unique("pf") + "@example.com",
                    ["areatypeid"] = "20101", ["txtarea"] = "科技园", ["txtpostcard"] = "518000", ["homepage"] = "http://example.com/",
                    ["supplyorbuy"] = "3", ["supplyproduct"] = "机床", ["buyproduct"] = "钢材", ["tradeid"] = "3,5"
                }));
                var more = new Dictionary<string, string>
                {
                    ["modetype"] = "贸易型", ["money"] = "500", ["moneytype"] = "人民币", ["companynian"] = "2001", ["employeetotal"] = "50",
                    ["areatypeid"] = "201", ["address"] = "南山", ["lbjianjie"] = "简介 <b>&"
                };
                // Keys pt, pt1 … pt5: i=0 gives "pt" with 产品0, and i=5 gives "pt5" with 产品5.
                for (int i = 0; i < 6; i++)
                    more["pt" + (i > 0 ? i.ToString() : "")] = "产品" + i;
                Assert.Contains("资料完善成功", member.Post("/user/edituserinfomore.aspx", more));
                // A snapshot of the whole row, compared after the unchanged round trip.
                object[] stored = Row("select * from u_userinfo where U_ID=@p", id);

                string page = member.Get("/user/edituserinfo.aspx");
                Assert.Contains("<script src=\"/js/forms.js\">", page);
                Assert.Equal("InitUserInfo('0','3','O\\u0027Brien私营')", Browser.OnLoad(page));
                Assert.Contains("value=\"3\" checked>供求", page);
                // Browser.FormFields takes the fields as prefilled on the page and posts them back
                // as they are.
                Assert.Contains("资料完善成功", member.Post("/user/edituserinfo.aspx", Browser.FormFields(page)));
                page = member.Get("/user/edituserinfomore.aspx");
                Assert.Equal("InitUserMoreInfo('贸易型','50')", Browser.OnLoad(page));
                Assert.Contains("资料完善成功", member.Post("/user/edituserinfomore.aspx", Browser.FormFields(page)));
                Assert.Equal(stored, Row("select * from u_userinfo where U_ID=@p", id));

                // Changing only buyproduct in the prefilled fields changes just UI_BuyPro.
                var form = Browser.FormFields(member.Get("/user/edituserinfo.aspx"));
                form["buyproduct"] = "铝材";
                member.Post("/user/edituserinfo.aspx", form);
                Assert.Equal("铝材", Scalar("select UI_BuyPro from u_userinfo where U_ID=@p", id));
            }
        }

        [Fact]
        public void CompanySearchFindsACompanyByItsMainProduct()
        {
            string product = Unique("产品");
            long id;
            using (var owner = new Browser())
            {
                id = NewMember(owner, Unique("cp"));
                var form = Browser.FormFields(owner.Get("/user/edituserinfo.aspx"));
                // The product is added after 机床 in the comma-separated main products so the search
                // can find it.
                form["supplyproduct"] = "机床," + product;
                Assert.Contains("资料完善成功", owner.Post("/user/edituserinfo.aspx", form));
            }
            using (var member = new Browser())
            {
                NewMember(member, Unique("cs"));
                Assert.Contains("name=\"product\"", member.Get("/user/companys.aspx"));
                Assert.Contains("companysee.aspx?seeuid=" + id + "\"", member.Post("/user/companys.aspx", new Dictionary<string, string> { ["product"] = product }));
                // The product filter is kept when paging through the GET query string.
                Assert.Contains("companysee.aspx?seeuid=" + id + "\"", member.Get("/user/companys.aspx?pageindex=1&product=" + Uri.EscapeDataString(product)));
                // A product nobody sells gives no company links.
                Assert.DoesNotContain("companysee.aspx?seeuid=", member.Post("/user/companys.aspx", new Dictionary<string, string> { ["product"] = Unique("无") }));
            }
        }

        [Fact]
        public void CertificateFormChoosesTheStoredTypeSoSavingItUnchangedKeepsIt()
        {
            // A certificate saved with type 3 is prefilled with that type, so posting its form
            // unchanged leaves the stored columns identical.
            string cert = Unique("证书");
            using (var member = new Browser())
            {
                NewMember(member, Unique("ct"));
                var form = new Dictionary<string, string> { ["txtname"] = cert, ["txtorgan"] = "质检局", ["txttype"] = "3", ["txtbegin"] = "2020-01-01", ["txtupto"] = "2030-01-01" };
                Assert.Contains("添加成功", member.PostMultipart("/user/certificateadd.aspx", form, null, "cert.png"));
                long ce = Convert.ToInt64(Scalar("select CE_ID from u_Certificate where CE_Name=@p", cert));
                object[] stored = Row("select CE_Name, CE_Organ, CE_Type, CE_Begin, CE_Upto from u_Certificate where CE_ID=@p", ce);

                string page = member.Get("/user/certificateinfo.aspx?ce_id=" + ce);
                Assert.Contains("<script src=\"/js/forms.js\">", page);
                // The onload call selects the stored type 3.
                Assert.Equal("certificateLoad(3)", Browser.OnLoad(page).Trim());
                Assert.Equal("3", Browser.FormFields(page)["txttype"]);
                Assert.Contains("修改成功", member.PostMultipart("/user/certificateinfo.aspx?ce_id=" + ce, Browser.FormFields(page)));
                Assert.Equal(stored, Row("select CE_Name, CE_Organ, CE_Type, CE_Begin, CE_Upto from u_Certificate where CE_ID=@p", ce));
            }
        }
    }
}
