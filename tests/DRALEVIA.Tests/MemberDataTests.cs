/*
 * Exercises the member layer directly through the business classes, with no pages involved. Each
 * test makes fresh accounts from Unique names and reads them back through UserReg, UserInfo,
 * Individual and Auditing. Company accounts go through RegisterCompany, which asserts success and
 * hands back the new U_ID. Personal accounts use the posting-form overload of Register. The later
 * tests check audit state, attachment default images, contact permissions, area sub-ids and the
 * keyword filter against the data these calls leave behind.
 */
using System;
using System.IO;
using DRALEVIA.Business;
using DRALEVIA.Configuration;
using DRALEVIA.Core;
using DRALEVIA.Model;
using Xunit;
using static DRALEVIA.Tests.TestData;

namespace DRALEVIA.Tests
{
    /// <summary>Members register, log in and edit their profiles; audits, attachments, grades, areas and the keyword filter.</summary>
    public class MemberDataTests
    {

        /// <summary>
        /// Builds the login record shared by the registration tests. The password is stored as
        /// SecurityUtil.MD5 of "secret1" with Security.Instance.Md5value, which is why Login
        /// accepts the plain "secret1" with false and the stored Password with true. Type = true
        /// makes a company account, as the Type assertions in the login tests show.
        /// </summary>
        static UserRegInfo NewAccount(string name) => new UserRegInfo
        {
            LoginName = name,
            Password = SecurityUtil.MD5("secret1", Security.Instance.Md5value),
            Question = "question",
            Answer = "answer1",
            Email = name + "@example.com",
            Type = true
        };

        /// <summary>
        /// Registers a company member in area 201 with no individual profile. Success is asserted
        /// here, so a failed registration stops the test at this point rather than at a later
        /// lookup. The out id is the new U_ID.
        /// </summary>
        static long RegisterCompany(string name, string company)
        {
            Assert.Equal(ResisterUserReturnValue.Success,
                new UserReg().Register(NewAccount(name), new DRALEVIA.Model.UserInfo { Name = company, AreaId = 201 }, null, out long id));
            return id;
        }

        [Fact]
        public void CompanyMemberRegistersAndLogsIn()
        {
            string name = Unique("co");
            long id = RegisterCompany(name, "公司" + name);
            Assert.True(id > 0);

            // Login with false compares the plain password. The record it returns carries the
            // account type, the audit state and the grade's permissions.
            UserRegInfo login = new UserReg().Login(name, "secret1", false);
            Assert.Equal(id, login.UserId);
            Assert.True(login.Type);
            Assert.Equal(AuditingState.Pass, login.AuditingState); // audited on registration (UserRegisterAuditingType)
            // A new company member's grade permits 3 uploaded pictures.
            Assert.Equal(3, login.GradePopedomInfo.UploadPicNum);
            // With true, the second argument is compared as the already stored hash, so passing
            // login.Password back logs in again.
            Assert.Equal(id, new UserReg().Login(name, login.Password, true).UserId);
            Assert.Equal("公司" + name, new DRALEVIA.Business.UserInfo().GetItem(id).Name);
            // A company registration writes only the company profile, so Individual has no row for
            // the id.
            Assert.Null(new Individual().GetItem(id));
        }

        [Fact]
        public void PersonalMemberRegisteredFromThePostingFormLogsIn()
        {
            string name = Unique("pe");
            // This overload takes the loose fields of the posting form. UserType.Person makes a
            // personal account, so the details land in Individual and UserInfo.GetItem returns
            // null.
            Assert.Equal(ResisterUserReturnValue.Success, new UserReg().Register(name, "secret2", "", "", name + "@example.com",
                DRALEVIA.Model.UserType.Person, "", "张三", "010-1", "139", out long id));

            UserRegInfo login = new UserReg().Login(name, "secret2", false);
            Assert.Equal(id, login.UserId);
            Assert.False(login.Type);
            IndividualInfo person = new Individual().GetItem(id);
            Assert.Equal("张三", person.UI_Name);
            Assert.Equal("139", person.UI_Mobil);
            Assert.Null(new DRALEVIA.Business.UserInfo().GetItem(id));
        }

        [Fact]
        public void WrongPasswordAndUnknownNameAreRefused()
        {
            string name = Unique("pw");
            RegisterCompany(name, "");
            var reg = new UserReg();
            Assert.Null(reg.Login(name, "secret9", false));
            // The plain password with true fails, because true expects the stored hash.
            Assert.Null(reg.Login(name, "secret1", true));
            Assert.Null(reg.Login(Unique("nobody"), "secret1", false));
            // None of the Login calls above leaves CheckUser reporting a logged-in member.
            Assert.False(CheckUser.CheckUserLogin());
        }

        [Fact]
        public void TakenNameTakenEmailAndFilteredWordsAreRefused()
        {
            string name = Unique("dup");
            RegisterCompany(name, "");
            var reg = new UserReg();

            // The name is already taken, so Register refuses it and leaves the out id at 0.
            Assert.Equal(ResisterUserReturnValue.UserNameRepeat, reg.Register(NewAccount(name), null, new IndividualInfo(), out long id));
            Assert.Equal(0, id);
            UserRegInfo sameEmail = NewAccount(Unique("other"));
            sameEmail.Email = name + "@example.com";
            // A new name with an email that is already in use is refused with EmailExist.
            Assert.Equal(ResisterUserReturnValue.EmailExist, reg.Register(sameEmail, null, new IndividualInfo(), out id));
            // A name containing a word from the keyword filter is refused with Ban; the same word
            // is masked in the last test.
            Assert.Equal(ResisterUserReturnValue.Ban, reg.Register(NewAccount(Unique("赌博")), null, new IndividualInfo(), out id));
            // Neither refused attempt created an account under the second name.
            Assert.Null(reg.GetItem(sameEmail.LoginName));
        }

        [Fact]
        public void ProfileUpdateIsReadBackAndRaisesCompleteness()
        {
            string name = Unique("pf");
            long id = RegisterCompany(name, "旧名");
            var users = new DRALEVIA.Business.UserInfo();
            // The completeness value before the update is the baseline that the recomputed value
            // must exceed.
            int before = new UserReg().GetItem(id).PerfectPercent;

            DRALEVIA.Model.UserInfo info = users.GetItem(id);
            info.Name = "新名";
            info.LinkMan = "李四";
            info.Telephone = "020-8";
            info.RegisteredCapital = 12.5m;
            // RegInfo is the login record nested in the profile, and Update writes its email along
            // with the company columns.
            info.RegInfo.Email = name + "@new.example.com";
            Assert.True(users.Update(info) > 0);

            DRALEVIA.Model.UserInfo read = users.GetItem(id);
            Assert.Equal("新名", read.UI_Name);
            Assert.Equal("李四", read.LinkMan);
            Assert.Equal(12.5m, read.RegisteredCapital);
            Assert.Equal(name + "@new.example.com", read.RegInfo.Email);
            // A name set through Name is read back as UI_Name, both from GetItem and from the raw
            // GetDataTable row.
            Assert.Equal("新名", users.GetDataTable(id).Rows[0]["UI_Name"]);
            // UpdateUserPerfectPercent recomputes completeness, and its result must rise now that
            // link man, telephone and capital are filled.
            Assert.True(new UserReg().UpdateUserPerfectPercent(id) > before);
        }

        [Fact]
        public void AuditChangesWhatTheMemberListCounts()
        {
            long id = RegisterCompany(Unique("au"), "审核公司");
            // GetTotalRecotd counts xyv_userinfo rows matching the where text. This filter counts
            // the member only while it is passed.
            string passed = "AuditingState=1 and U_ID=" + id;
            var auditing = new Auditing();
            // The member is set to NoPass and a reason is stored on its audit record, after which
            // the list counts it under AuditingState=0 only.
            auditing.UpdatesAuditing(id, "u_User", AuditingState.NoPass);
            AuditingInfo info = auditing.GetItem(id.ToString(), "u_User");
            info.A_Reason = "资料不全";
            auditing.Update(info);
            Assert.Equal(0, DRALEVIA.Business.Utils.GetTotalRecotd("xyv_userinfo", "U_ID", passed));
            Assert.Equal(1, DRALEVIA.Business.Utils.GetTotalRecotd("xyv_userinfo", "U_ID", "AuditingState=0 and U_ID=" + id));
            Assert.Equal("资料不全", auditing.GetItem(id.ToString(), "u_User").A_Reason);
            Assert.False(auditing.GetItem(id.ToString(), "u_User").A_IsAudited);

            // The table name is given in lower case here and the change still takes effect. State
            // Y sets both AuditingState=1 and A_IsAudited=1.
            auditing.UpdatesAuditing(id, "u_user", AuditingState.Y);
            Assert.Equal(1, DRALEVIA.Business.Utils.GetTotalRecotd("xyv_userinfo", "U_ID", passed));
            Assert.Equal(1, DRALEVIA.Business.Utils.GetTotalRecotd("xyv_userinfo", "U_ID", "A_IsAudited=1 and U_ID=" + id));
            Assert.Equal(AuditingState.Pass, new UserReg().GetItem(id).AuditingState);
        }

        [Fact]
        public void FirstPictureSavedForAnItemIsItsDefaultImage()
        {
            // A random positive item id, so that no earlier attachments belong to it; the item
            // starts with no default image.
            long item = Math.Abs((long)Guid.NewGuid().GetHashCode());
            var attachments = new Attachment();
            var server = new DRALEVIA.Business.Server();
            int serverId = server.GetCurrentServerID();
            Assert.Equal("", Attachment.GetInfoDefaultImgHref(AttachmentItem.Brand, item));

            // Index 2 is saved before index 1, yet 1.jpg becomes the default, so the lowest
            // At_Index wins, not insertion order.
            foreach (int index in new[] { 2, 1 })
            {
                var info = new AttachmentInfo { DescTabName = Attachment.GetDescTabName(AttachmentItem.Brand), DescTabID = item,
                    At_Index = index, At_Path = "Upload/u_Barnd/" + index + ".jpg", At_FileType = "image", S_ID = serverId };
                Assert.Equal(1, attachments.Insert(info, out long atId));
                Assert.Equal(index + ".jpg", Path.GetFileName(attachments.GetItem(atId).At_Path));
            }

            // The default link is the current server's S_URL joined to the stored path. Asking
            // under AttachmentItem.产品图片公司LOGO finds the same Brand pictures.
            Assert.Equal(server.GetItem(serverId).S_URL + "Upload/u_Barnd/1.jpg", Attachment.GetInfoDefaultImgHref(AttachmentItem.产品图片公司LOGO, item));
            Assert.Equal(2, attachments.GetDataTable(item.ToString(), "u_Barnd").Rows.Count);
            // Delete returns the number of pictures removed, here 2, after which the item has no
            // default image again.
            Assert.Equal(2, attachments.Delete(item.ToString(), AttachmentItem.Brand, UploadFileType.Image));
            Assert.Equal("", Attachment.GetInfoDefaultImgHref(AttachmentItem.Brand, item));
        }

        [Fact]
        public void ContactDetailsAreShownOnlyToOwnersAndGradesThatMayViewThem()
        {
            long viewer = RegisterCompany(Unique("cv"), "");
            long company = RegisterCompany(Unique("cc"), "");
            // A member viewing its own company page is allowed.
            Assert.Equal(ContactsControlRetrunValue.Allow, UserGradePopedom.IsViewContact(viewer, viewer, ContactsControlItem.UserCompanyView));
            // Another company's contacts in an info view are denied to this new member's grade.
            Assert.Equal(ContactsControlRetrunValue.AccessDeny, UserGradePopedom.IsViewContact(company, viewer, ContactsControlItem.InfoCompanyView));
            Assert.True(UserGradePopedom.UploadPicNum(new UserReg().GetItem(viewer).GradeId) > 0);
        }

        [Fact]
        public void AreaSubIdsCoverEveryLevelBelow()
        {
            var area = new Area();
            // The sub-ids of area 2 list the area itself first, then every area below it down two
            // levels, as one comma-separated string.
            Assert.Equal("2,201,202,20101,20201", area.GetSubIds(2));
            // An unknown area gives an empty list rather than an error.
            Assert.Equal("", area.GetSubIds(999999));
            // FullID is the comma-separated path from the top, so the third entry for 20101 is
            // 20101 itself.
            Assert.Equal("20101", area.GetItem(20101).FullID.Split(',')[2]);
        }

        [Fact]
        public void FilteredWordsAreMaskedInShownText()
        {
            // Each character of a filtered word becomes one asterisk, two for the first word and
            // four for the second, and the surrounding text is kept.
            Assert.Equal("不要**，也不要****", FiltrateKeyWord.LeachKeyWord("不要赌博，也不要代开发票"));
            // Null input is returned as null.
            Assert.Null(FiltrateKeyWord.LeachKeyWord(null));
        }
    }
}
