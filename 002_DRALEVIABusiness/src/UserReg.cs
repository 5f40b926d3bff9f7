/*
 * Handles member accounts: reading them with their grade permissions, checking logins against
 * stored MD5 hashes, registering accounts together with an enterprise or individual profile,
 * scoring profile completeness, adjusting integrity counters and reporting grade expiry. Login and
 * both Register overloads finish in SaveLogin, which writes the account's id, name, password hash,
 * type and grade to cookies when an HTTP request is active. The form overload of Register hashes
 * the plain password and builds the profile object. It then calls the model overload, which checks
 * name and email, inserts the account and profile, may auto-pass auditing, and recomputes
 * completeness before logging the member in.
 */
using System;
using System.Web;
using DRALEVIA.Configuration;
using DRALEVIA.Core;
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;
using DRALEVIA.Model;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 会员帐号：注册、登录、密码、资料完善度、诚信记录、等级期限
    /// </summary>
    public class UserReg
    {
        /// <summary>
        /// Created once and shared by every UserReg instance and by all static helpers in this
        /// class.
        /// </summary>
        private static readonly IUserReg dal = DataAccess.CreateUserReg();

        /// <summary>
        /// 会员帐号在审核、附件中使用的表名
        /// </summary>
        public const string TabName = "u_User";

        /// <summary>
        /// 取帐号（含等级权限），没有时为 null
        /// </summary>
        public UserRegInfo GetItem(long userId)
        {
            return WithPopedom(dal.GetItem(userId));
        }

        /// <summary>
        /// 按登录名取帐号（含等级权限），没有时为 null
        /// </summary>
        public UserRegInfo GetItem(string loginName)
        {
            return WithPopedom(dal.GetItem(loginName));
        }

        /// <summary>
        /// 登录：用户名与密码相符时记下登录（Cookie）并返回帐号，否则返回 null
        /// </summary>
        /// <param name="isMD5">password 已是 MD5 值（如 Cookie 中的密码）</param>
        public UserRegInfo Login(string loginName, string password, bool isMD5)
        {
            // A null login name is looked up as an empty string.
            UserRegInfo info = GetItem(loginName ?? "");
            if (info == null)
                return null;
            // With isMD5 the value is compared as given, as with a hash read back from the
            // PassWord cookie. Otherwise it is hashed with the same SecurityUtil.MD5 call and
            // Md5value that Register uses, so changing either breaks logins for existing accounts.
            string hash = isMD5 ? password : SecurityUtil.MD5(password ?? "", Security.Instance.Md5value);
            // The comparison is exact and case-sensitive. A null password with isMD5 true makes
            // Equals return false, so the login fails.
            if (!info.Password.Equals(hash))
                return null;
            SaveLogin(info);
            return info;
        }

        /// <summary>
        /// 以表单的几项注册（password 为明文）：企业会员建企业资料，个人会员建个人资料（姓名取联系人）
        /// </summary>
        public ResisterUserReturnValue Register(string loginName, string password, string question, string answer, string email,
            DRALEVIA.Model.UserType userType, string unitName, string linkMan, string telephone, string mobile, out long userId)
        {
            UserRegInfo reg = new UserRegInfo();
            reg.LoginName = loginName;
            // Stored as a hash made the same way Login hashes the typed password.
            reg.Password = SecurityUtil.MD5(password, Security.Instance.Md5value);
            reg.Question = question;
            reg.Answer = answer;
            reg.Email = email;
            reg.RegDate = DateTime.Now;
            // Only Enterprise gives a company account; every other user type becomes an individual
            // account.
            reg.Type = userType == DRALEVIA.Model.UserType.Enterprise;
            DRALEVIA.Model.UserInfo company = null;
            IndividualInfo person = null;
            if (reg.Type)
            {
                company = new DRALEVIA.Model.UserInfo();
                company.Name = unitName;
                company.LinkMan = linkMan;
                company.Telephone = telephone;
                company.Mobile = mobile;
            }
            else
            {
                person = new IndividualInfo();
                // An individual has no unit name, so the contact person's name is used as the
                // person's name. The email is copied into the profile as well.
                person.UI_Name = linkMan;
                person.Telephone = telephone;
                person.UI_Mobil = mobile;
                person.U_Email = email;
            }
            return Register(reg, company, person, out userId);
        }

        /// <summary>
        /// 注册（reg.Password 为 MD5 值）并登录：用户名含过滤词、用户名或邮箱已被使用时不注册。
        /// 网站设为注册自动审核（UserRegisterAuditingType）时帐号直接通过审核，否则等待审核。
        /// </summary>
        public ResisterUserReturnValue Register(UserRegInfo reg, DRALEVIA.Model.UserInfo company, IndividualInfo person, out long userId)
        {
            userId = 0;
            // The filter returning a different string means the name contains a filtered word.
            // These checks run in order: filtered word, existing name, used email.
            if (FiltrateKeyWord.LeachKeyWord(reg.LoginName) != reg.LoginName)
                return ResisterUserReturnValue.UsernameBlacklist;
            // Reads through dal directly, skipping the permission lookup that GetItem adds.
            if (dal.GetItem(reg.LoginName) != null)
                return ResisterUserReturnValue.UsernameExist;
            // An empty email skips the uniqueness check, so several accounts can register without
            // one.
            if (!string.IsNullOrEmpty(reg.Email) && dal.IsEmailUsed(reg.Email))
                return ResisterUserReturnValue.EmailExist;
            try
            {
                // A row count of zero or less is treated as failure; userId comes back through the
                // out parameter and is copied into reg before the profiles use it.
                if (dal.Insert(reg, out userId) <= 0)
                    return ResisterUserReturnValue.Exception;
                reg.UserId = userId;
                if (company != null)
                {
                    company.UserId = userId;
                    // The company profile carries a reference to the account being registered.
                    company.RegInfo = reg;
                    DataAccess.CreateUserInfo().Insert(company);
                }
                if (person != null)
                {
                    person.U_ID = userId;
                    DataAccess.CreateIndividual().Insert(person);
                }
                // When the site setting is on, the account is marked Pass in auditing under the
                // u_User table name. Otherwise it stays waiting.
                if (WebInfo.Instance.UserRegisterAuditingType)
                    new Auditing().UpdatesAuditing(userId, TabName, AuditingState.Pass);
                // Runs after the profile insert so that the profile's filled fields are counted.
                UpdateUserPerfectPercent(userId);
            }
            catch (Exception)
            {
                return ResisterUserReturnValue.Exception;
            }
            // Re-reads the stored account so the cookies get the saved values, including the
            // grade. If the read returns null, the in-memory reg is used.
            SaveLogin(GetItem(userId) ?? reg);
            return ResisterUserReturnValue.Success;
        }

        /// <summary>
        /// 改密码（password 为 MD5 值）
        /// </summary>
        public int UpdatePassWord(long userId, string password)
        {
            // The value is stored as given, so callers must pass the MD5 hash that Login compares
            // against.
            return dal.UpdatePassWord(userId, password);
        }

        /// <summary>
        /// 改商铺模板
        /// </summary>
        public int UpdateTmepName(long userId, string tempName)
        {
            return dal.UpdateTmepName(userId, tempName);
        }

        /// <summary>
        /// 记下发给会员的邮箱激活码
        /// </summary>
        public void AddActivation(string code, long userId)
        {
            dal.AddActivation(code, userId);
        }

        /// <summary>
        /// 重新计算并保存资料完善度：企业或个人资料中已填的项所占的百分数；帐号不存在时为 0
        /// </summary>
        public int UpdateUserPerfectPercent(long userId)
        {
            UserRegInfo reg = dal.GetItem(userId);
            if (reg == null)
                return 0;
            // If the profile row is missing, only the email is scored, so the result is either 0
            // or 100.
            string[] items = { reg.Email };
            if (reg.Type)
            {
                DRALEVIA.Model.UserInfo c = DataAccess.CreateUserInfo().GetItem(userId);
                if (c != null)
                    items = new string[] { reg.Email, c.Name, c.LinkMan, c.Telephone, c.Fax, c.Mobile, c.Address, c.Postcode,
                        c.HomePage, c.Character, c.Synopsis, c.MainProduct, c.Mode, c.EmployeeTotal, c.BusinessAddress,
                        c.AreaId > 0 ? "1" : "", c.UserTypeId > 0 ? "1" : "", c.RegYear > 0 ? "1" : "" };
            }
            else
            {
                IndividualInfo p = DataAccess.CreateIndividual().GetItem(userId);
                if (p != null)
                    items = new string[] { reg.Email, p.UI_Name, p.UI_Code, p.UI_Address, p.UI_Postcode, p.UI_Mobil, p.Telephone,
                        p.AreaID > 0 ? "1" : "" };
            }
            int filled = 0;
            foreach (string item in items)
                if (!string.IsNullOrEmpty(item))
                    filled++;
            // Integer division truncates. For example, 9 of 18 enterprise items gives 50, and 10
            // of 18 gives 1000 / 18 = 55.
            int percent = filled * 100 / items.Length;
            dal.UpdatePerfectPercent(userId, percent);
            return percent;
        }

        /// <summary>
        /// 扣除诚信值
        /// </summary>
        public void DeductFaithMongy(long userId, int faith)
        {
            // AddFaith takes separate deltas for integrity value, common violations and malicious
            // violations. Passing -faith lowers the integrity value, and the two zeros leave the
            // counters unchanged.
            dal.AddFaith(userId, -faith, 0, 0);
        }

        /// <summary>
        /// 增加一般违规次数
        /// </summary>
        public void AddUserCommonErr(long userId, int count)
        {
            dal.AddFaith(userId, 0, count, 0);
        }

        /// <summary>
        /// 增加恶意违规次数
        /// </summary>
        public void AddUserMaliceErr(long userId, int count)
        {
            dal.AddFaith(userId, 0, 0, count);
        }

        /// <summary>
        /// 会员等级的期限：不限期、有效或已过期；days 为剩余天数（isDate 时为到期日），不限期时为空串
        /// </summary>
        public UserGradeState GetUserGradeState(UserRegInfo info, bool isDate, out string days)
        {
            days = "";
            UserGradeRelationInfo relation = DataAccess.CreateUserGradeRelation().GetItem(info.UserId);
            // No grade relation, or no end time, means the grade has no limit; days stays an empty
            // string.
            if (relation == null || relation.U_EndTime == null)
                return UserGradeState.Unlimited;
            DateTime end = relation.U_EndTime.Value;
            if (isDate)
                days = end.ToShortDateString();
            else
                days = Math.Max(0, (int)Math.Ceiling((end - DateTime.Now).TotalDays)).ToString();
            // An end time equal to now still counts as Valid; only an end strictly earlier than
            // now is Expired.
            return end < DateTime.Now ? UserGradeState.Expired : UserGradeState.Valid;
        }

        /// <summary>
        /// A null account is returned unchanged. When the grade has no permission row, an empty
        /// UserGradePopedomInfo is attached so callers can read GradePopedomInfo without a null
        /// check.
        /// </summary>
        private static UserRegInfo WithPopedom(UserRegInfo info)
        {
            if (info != null)
                info.GradePopedomInfo = DataAccess.CreateUserGradePopedom().GetItem(info.GradeId) ?? new UserGradePopedomInfo();
            return info;
        }

        /// <summary>
        /// 在 Cookie 中记下登录的会员（CheckUser 以 UserId 与 PassWord 认出会员）
        /// </summary>
        private static void SaveLogin(UserRegInfo info)
        {
            // Without an HTTP context (for example, outside a web request) nothing is written, and
            // login or registration still returns normally.
            if (HttpContext.Current == null)
                return;
            DRALEVIA.Core.Utils.WriteCookie("UserId", info.UserId.ToString());
            DRALEVIA.Core.Utils.WriteCookie("U_ID", info.UserId.ToString());
            DRALEVIA.Core.Utils.WriteCookie("U_Name", info.LoginName);
            // The stored hash goes into the cookie; a later Login with isMD5 true accepts it
            // unchanged.
            DRALEVIA.Core.Utils.WriteCookie("PassWord", info.Password);
            // "user" marks an enterprise account and "person" marks an individual one.
            DRALEVIA.Core.Utils.WriteCookie("UserType", info.Type ? "user" : "person");
            DRALEVIA.Core.Utils.WriteCookie("UserGradeId", info.GradeId.ToString());
        }
    }
}
