/*
 * Drives the site through Browser sessions to check job ads, résumés and applications end to end,
 * as company members, personal members and visitors who are not logged in. Each test makes its own
 * members and titles with Unique and checks pages against rows read with Scalar. AdForm builds a
 * complete ad form, and PostAd submits it and reads the new id back by title. Listed and Visitor
 * let a test check whether that ad appears in the public job list. The class is in the
 * "webinfo.config" collection, so xUnit does not run it in parallel with other classes in that
 * collection.
 */
using System;
using System.Collections.Generic;
using DRALEVIA.Business;
using DRALEVIA.Model;
using Xunit;
using static DRALEVIA.Tests.TestData;

namespace DRALEVIA.Tests
{
    /// <summary>Job ads, résumés and applications on the started site.</summary>
    // Apart from LeadPagesTests, which changes InsertInfoAuditingType for a while: a new ad then waits for review
    [Collection("webinfo.config")]
    public class JobPagesTests
    {
        // Seeded positions (35_jobs.sql): 1 计算机/互联网 with sub-position 3 软件工程师; 2 销售/市场.
        // Seeded areas (20_members.sql): 2 广东 > 201 深圳 > 20101 南山区; 1 北京.
        internal static Dictionary<string, string> AdForm(string job) => new Dictionary<string, string>
        {
            ["EI_Job"] = job, ["engageaid"] = "3", ["EI_Branch"] = "研发部", ["EI_Number"] = "2", ["EI_Sex"] = "不限", ["EI_Age"] = "20-35",
            ["EI_Eb"] = "本科", ["EI_Experience"] = "两年", ["EI_Pay"] = "8000", ["EI_Type"] = "全职", ["EI_Nationality"] = "不限",
            ["areatypeid"] = "20101", ["EI_EndDate"] = DateTime.Now.AddMonths(1).ToString("yyyy-MM-dd"), ["EI_Request"] = "熟悉C#"
        };

        /// <summary>Posts a job ad from the company centre and returns its id.</summary>
        internal static long PostAd(Browser company, string job)
        {
            // The redirect to the ad list, checked next, is the sign that the form was accepted; a
            // rejected form would leave the browser somewhere else.
            company.Post("/user/engageadd.aspx", AdForm(job));
            Assert.Equal("/user/engagelist.aspx", company.Location);
            // The id is found by title, so callers must pass a Unique title; if titles repeated,
            // the query could return another ad's id.
            return Convert.ToInt64(Scalar("select EI_ID from i_Engageinfo where EI_Job=@p", job));
        }

        /// <summary>The link of an ad in the visitor's job list.</summary>
        static string Listed(long id) => "&amp;id=" + id + "\"";

        /// <summary>
        /// A fresh Browser has no login and is disposed after one page, so every check sees only
        /// the public view of the site.
        /// </summary>
        static string Visitor(string path)
        {
            using (var visitor = new Browser())
                return visitor.Get(path);
        }

        [Fact]
        public void CompanyMemberPostsAJobAdThatAVisitorFindsByKeywordAreaAndPosition()
        {
            string job = Unique("job");
            long id;
            using (var company = new Browser())
            {
                NewMember(company, Unique("jc"));
                Assert.Contains("添加招聘信息", company.Get("/user/engageadd.aspx"));
                id = PostAd(company, job);
                Assert.Contains(job, company.Get("/user/engagelist.aspx"));
            }

            // The ad sits in district 20101, under province 2, so finding it with areaid=2 shows
            // that the area filter takes in sub-areas; province 1 must not match.
            Assert.Contains(Listed(id), Visitor("/job/list.aspx?keyword=" + job + "&areaid=2"));
            Assert.DoesNotContain(Listed(id), Visitor("/job/list.aspx?keyword=" + job + "&areaid=1"));
            // The same rule applies to positions: the ad's engageaid 3 is a sub-position of 1, so
            // typeid=1 finds it and the unrelated position 2 does not.
            Assert.Contains(Listed(id), Visitor("/job/list.aspx?keyword=" + job + "&typeid=1"));
            Assert.DoesNotContain(Listed(id), Visitor("/job/list.aspx?keyword=" + job + "&typeid=2"));
            // The four visitor searches above each count the unique keyword once, so the stored
            // search count for it is exactly 4.
            Assert.Equal(4, Convert.ToInt32(Scalar("select SK_Number from b_SearchKey where SK_Sort='job' and SK_Name=@p", job)));
        }

        [Fact]
        public void CompanyMemberEditsRefreshesPausesAndDeletesItsJobAd()
        {
            string job = Unique("job");
            using (var company = new Browser())
            {
                NewMember(company, Unique("je"));
                long id = PostAd(company, job);
                string edited = job + "x";
                var form = AdForm(edited);
                // The edit form comes back prefilled, with the original title as an input value.
                Assert.Contains("value=\"" + job + "\"", company.Get("/user/engageedit.aspx?EI_ID=" + id));
                Assert.Contains("招聘信息修改成功", company.Post("/user/engageedit.aspx?EI_ID=" + id, form));
                Assert.Contains(edited, company.Get("/user/engageinfo.aspx?ei_id=" + id));

                // Another company's edit of the ad changes nothing.
                using (var other = new Browser())
                {
                    NewMember(other, Unique("jo"));
                    // No assertion is made on this response; the database check that follows shows
                    // the foreign edit left the title unchanged.
                    other.Post("/user/engageedit.aspx?EI_ID=" + id, AdForm(job + "y"));
                }
                Assert.Equal(edited, Scalar("select EI_Job from i_Engageinfo where EI_ID=@p", id));

                // The list's buttons act on the ids posted in SD_ID, so one dictionary is reused
                // and only the action key is swapped between posts.
                var selected = new Dictionary<string, string> { ["SD_ID"] = id.ToString() };
                selected["refurbish"] = "刷新";
                Assert.Contains("刷新成功", company.Post("/user/engagelist.aspx", selected));
                // The refresh key is removed so the next post carries a single action; otherwise
                // two button values would go out together.
                selected.Remove("refurbish");

                selected["engage"] = "暂停";
                Assert.Contains("您选择的信息已被暂停！", company.Post("/user/engagelist.aspx", selected));
                // While paused, the ad drops out of the public list, and it returns once it is
                // enabled again.
                Assert.DoesNotContain(Listed(id), Visitor("/job/list.aspx?keyword=" + edited));
                selected["engage"] = "启用";
                Assert.Contains("您选择的信息已被启用！", company.Post("/user/engagelist.aspx", selected));
                Assert.Contains(Listed(id), Visitor("/job/list.aspx?keyword=" + edited));

                selected["engage"] = "删除";
                Assert.Contains("删除成功！", company.Post("/user/engagelist.aspx", selected));
                Assert.DoesNotContain(edited, company.Get("/user/engagelist.aspx"));
            }
        }

        [Fact]
        public void PersonalMemberFillsInDetailsAndTheResumeThatAVisitorFinds()
        {
            string name = Unique("名");
            string intent = Unique("intent");
            long id;
            using (var person = new Browser())
            {
                id = NewMember(person, Unique("jp"), false);
                Assert.Contains("name=\"txtname\"", person.Get("/person/individualinfo.aspx"));
                // This is a multipart post because the details form also uploads a picture.
                Assert.Contains("修改成功", person.PostMultipart("/person/individualinfo.aspx", new Dictionary<string, string>
                {
                    ["txtname"] = name, ["sext"] = "2", ["txtcode"] = "440300199001011234", ["txtphone"] = "0755-1234567",
                    ["txtMobile"] = "13800000000", ["email"] = "p@example.com", ["areatypeid"] = "20101", ["txtaddress"] = "科技园",
                    ["txtpostcard"] = "518000", ["type"] = "update"
                }, picture: "me.png"));
                string details = person.Get("/person/individuallist.aspx");
                Assert.Contains(name, details);
                Assert.Contains("科技园", details);
                // Takes the first image on the details page as the photo; 10 is the length of the
                // text <img src=" that comes before the address.
                string photo = details.Substring(details.IndexOf("<img src=\"") + 10).Split('"')[0];
                person.Get(photo);
                Assert.Equal(System.Net.HttpStatusCode.OK, person.Last.StatusCode);

                var resume = new Dictionary<string, string>
                {
                    ["schoolname"] = "深圳大学", ["Speciality"] = "计算机", ["Gyear"] = "2012-07-01", ["Schoolage"] = "本科", ["JobYear"] = "3",
                    ["Intentjob"] = "first", ["Intentpay"] = "9000", ["areatypeid"] = "201", ["Experience"] = "写程序", ["txtResume"] = "踏实"
                };
                // The résumé is saved twice with a different intent; the row count checked below
                // shows that the second save updates the row rather than adding one.
                Assert.Contains("修改成功", person.Post("/person/resume.aspx", resume));
                resume["Intentjob"] = intent;
                Assert.Contains("修改成功", person.Post("/person/resume.aspx", resume));
                Assert.Contains("value=\"" + intent + "\"", person.Get("/person/resume.aspx"));
            }
            Assert.Equal(1, Convert.ToInt32(Scalar("select count(*) from u_Resume where U_ID=@p", id)));

            // The stored intended pay is 9000, which lies between the two bounds even though the
            // larger bound comes first; hopecityid=2 is the province above the résumé's city 201.
            string found = Visitor("/job/resumelist.aspx?jobkeyword=" + intent + "&hopecityid=2&Intentpay1=10000&Intentpay2=8000");
            Assert.Contains("resume.aspx?id=" + id, found);
            Assert.Contains(name, found);
            Assert.DoesNotContain(name, Visitor("/job/resumelist.aspx?jobkeyword=" + intent + "&hopecityid=1"));
            string shown = Visitor("/job/resume.aspx?id=" + id);
            Assert.Contains("意向职位：" + intent, shown);
            Assert.Contains("深圳大学", shown);
        }

        [Fact]
        public void PersonalMemberAppliesToTwoAdsWithdrawsOneAndSeesTheCompanysAnswerToTheOther()
        {
            string shop = Unique("ja"), first = Unique("job"), second = Unique("job");
            using (var company = new Browser())
            using (var person = new Browser())
            {
                NewMember(company, shop);
                long[] ads = { PostAd(company, first), PostAd(company, second) };
                string[] pages = Array.ConvertAll(ads, ad => "/shop/job.aspx?u_name=" + shop + "&id=" + ad);
                // Neither the owning company nor a visitor gets the apply button; only the
                // personal member logged in below does.
                Assert.DoesNotContain("应聘该职位", company.Get(pages[0]));
                Assert.DoesNotContain("应聘该职位", Visitor(pages[0]));
                long personId = NewMember(person, Unique("jq"), false);
                Assert.Contains("应聘该职位", person.Get(pages[0]));
                // Applying before any résumé exists is refused, with a link to the résumé form.
                string noResume = person.Post(pages[0], new Dictionary<string, string>());
                Assert.Contains("请先填写简历", noResume);
                Assert.Contains("/person/resume.aspx", noResume);

                // Writes the résumé directly through the business layer, with intended area 201,
                // so the company's view can show it later.
                new Resume().Update(new ResumeInfo { U_ID = personId, RE_School = "中山大学", RE_Intentjob = "程序员", RE_Intentadd = "201" });
                foreach (string page in pages)
                    Assert.Contains("应聘成功", person.Post(page, new Dictionary<string, string>()));
                string sent = person.Get("/person/resumesend.aspx");
                Assert.Contains(first, sent);
                Assert.Contains(second, sent);
                Assert.Contains("投递简历 2 份", person.Get("/person/index.aspx"));
                // The ads are new, so each has exactly one application row, and its id is read by
                // the ad.
                long[] applications = Array.ConvertAll(ads, ad => Convert.ToInt64(Scalar("select ER_ID from u_JobResume where EI_ID=@p", ad)));
                Assert.Contains("删除成功", person.Post("/person/resumesend.aspx", new Dictionary<string, string> { ["SD_ID"] = applications[0].ToString() }));
                Assert.DoesNotContain(first, person.Get("/person/resumesend.aspx"));

                string received = company.Get("/user/resumelist.aspx?ei_id=" + ads[1]);
                Assert.Contains("resumeinfo.aspx?RE_ID=" + applications[1], received);
                // A new application shows status 0, not yet viewed, in the company's list.
                Assert.Contains("<td>0</td><td>未查看</td>", received);
                string review = company.Get("/user/resumeinfo.aspx?RE_ID=" + applications[1]);
                Assert.Contains("中山大学", review);
                Assert.Contains("广东深圳", review);
                // Status 4, set here, is what the applicant's list reports as viewed by the
                // company.
                Assert.Contains("修改成功", company.Post("/user/resumeinfo.aspx?RE_ID=" + applications[1], new Dictionary<string, string> { ["Type"] = "4" }));
                using (var other = new Browser())
                {
                    NewMember(other, Unique("jo"));
                    // Every page is tried by a second company: it must be refused on each. The
                    // delete post at the end is checked indirectly, by the applicant still seeing
                    // the application below.
                    Assert.Contains("没有选择记录", other.Get("/user/resumelist.aspx?ei_id=" + ads[1]));
                    Assert.Contains("没有选择记录", other.Get("/user/resumeinfo.aspx?RE_ID=" + applications[1]));
                    Assert.DoesNotContain("修改成功", other.Post("/user/resumeinfo.aspx?RE_ID=" + applications[1], new Dictionary<string, string> { ["Type"] = "1" }));
                    other.Post("/user/resumelist.aspx?ei_id=" + ads[1], new Dictionary<string, string> { ["SD_ID"] = applications[1].ToString() });
                }
                // sent is read again so that the status check on the next line sees the page after
                // the company's change.
                Assert.Contains(second + "</td><td>公司" + shop + "</td>", sent = person.Get("/person/resumesend.aspx"));
                Assert.Contains("<td>4</td><td>企业已查看</td>", sent);
            }
        }

        [Fact]
        public void MissingOrForeignIdsShowTheCodesMessages()
        {
            // A non-numeric id is answered with the not-found message rather than an error.
            Assert.Contains("信息不存在或已被删除！", Visitor("/job/resume.aspx?id=abc"));
            using (var person = new Browser())
            {
                long personId = NewMember(person, Unique("jm"), false);
                // A member with no résumé is answered with the incomplete-résumé message.
                Assert.Contains("尚未完善简历信息！", Visitor("/job/resume.aspx?id=" + personId));
                // Ids that are not the member's own applications withdraw nothing.
                Assert.Contains("删除失败", person.Post("/person/resumesend.aspx", new Dictionary<string, string> { ["SD_ID"] = "0,x" }));
            }
            using (var company = new Browser())
            {
                NewMember(company, Unique("jn"));
                // Calling the pages without an ad or résumé id gives the no-record message.
                Assert.Contains("没有选择记录，无法进行操作。", company.Get("/user/resumelist.aspx"));
                Assert.Contains("没有选择记录，无法进行操作。", company.Get("/user/resumeinfo.aspx"));
            }
        }

        [Fact]
        public void ResumeFormAndJobPagesCallTheirScriptHooksWithTheStoredOrSearchedValues()
        {
            long id;
            using (var person = new Browser())
            {
                id = NewMember(person, Unique("jh"), false);
                // Browser.OnLoad's result is compared with the script the details page runs when
                // it loads.
                Assert.Equal("IndividualLoad('1');", Browser.OnLoad(person.Get("/person/individualinfo.aspx")));
                Assert.Contains("修改成功", person.Post("/person/resume.aspx", new Dictionary<string, string>
                {
                    ["schoolname"] = "深圳大学", ["Speciality"] = "计算机", ["Gyear"] = "2012-07-01", ["Schoolage"] = "本科", ["JobYear"] = "3",
                    ["Intentjob"] = "程序员", ["Intentpay"] = "9000", ["areatypeid"] = "201", ["Experience"] = "写程序", ["txtResume"] = "踏实"
                }));
                // Takes a snapshot of the whole résumé row so that the round trip below can be
                // compared column by column.
                object[] stored = Row("select * from u_Resume where U_ID=@p", id);
                string page = person.Get("/person/resume.aspx");
                Assert.Contains("<script src=\"/js/forms.js\">", page);
                // The load hook carries the stored school level, job years, a city name ending in
                // 深圳 and area 201.
                Assert.Matches(@"Loadresume\('[^']+','本科','3','[^']*深圳','201'\)", Browser.OnLoad(page));
                // The form is posted back exactly as the page rendered it; the row must stay
                // identical, which shows that the form keeps every stored value.
                Assert.Contains("修改成功", person.Post("/person/resume.aspx", Browser.FormFields(page)));
                Assert.Equal(stored, Row("select * from u_Resume where U_ID=@p", id));
            }

            string list = Visitor("/job/list.aspx?keyword=x&date=7");
            // The search pages call their default-value hooks, and the date filter's option 7 is
            // present.
            Assert.Equal("SetJobSearchDefaultValue();", Browser.OnLoad(list));
            Assert.Contains("<option value=\"7\">", list);
            string resumes = Visitor("/job/resumelist.aspx?Schoolage=本科");
            Assert.Equal("SetResumeSearchDefaultValue();", Browser.OnLoad(resumes));
            Assert.Contains("name=\"Schoolage\"", resumes);
            string shown = Visitor("/job/resume.aspx?id=" + id);
            Assert.Equal("GetResume('" + id + "');", Browser.OnLoad(shown));
            Assert.Contains("<div id=\"resume\">", shown);
            string script = Visitor("/js/forms.js");
            // Every hook the pages call must be defined in forms.js with a non-empty body: the
            // pattern needs a character that is neither a space nor } right after the opening
            // brace.
            foreach (string hook in new[] { "InitUserInfo", "InitUserMoreInfo", "IndividualLoad", "Loadresume", "certificateLoad", "InitEndDate",
                "getsurrogateproductname", "SetJobSearchDefaultValue", "SetResumeSearchDefaultValue", "GetResume" })
                Assert.Matches(@"function " + hook + @"\([^)]*\) \{\s*[^\s}]", script);
        }
    }
}
