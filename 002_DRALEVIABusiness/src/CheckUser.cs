/*
 * Identifies the member of the current web request from the UserId and PassWord cookies and builds
 * a LoginUserInfo view of that account. GetLoginUser does the check and is called anew by
 * CheckUserLogin and by each read of UserInfo, so every call reloads the account through UserReg.
 * UserInfo then adds the grade icon, the shop flag and the area name, and fills either the company
 * profile or the individual profile depending on the account type.
 */
using System.Web;
using DRALEVIA.Core;
using DRALEVIA.Model;

namespace DRALEVIA.Business
{
    /// <summary>
    /// 当前请求的登录会员：Cookie 中的 UserId 与 PassWord（密码的 MD5 值）须与帐号相符
    /// </summary>
    public static class CheckUser
    {
        /// <summary>
        /// 是否有会员登录
        /// </summary>
        public static bool CheckUserLogin()
        {
            return GetLoginUser() != null;
        }

        /// <summary>
        /// 登录的会员及其企业或个人资料，未登录时为 null
        /// </summary>
        public static LoginUserInfo UserInfo
        {
            get
            {
                // Each read of this property repeats the cookie check and every database read
                // below, so callers that need several fields should keep the returned object.
                UserRegInfo reg = GetLoginUser();
                if (reg == null)
                    return null;
                LoginUserInfo u = new LoginUserInfo();
                u.userid = reg.UserId;
                u.loginname = reg.LoginName;
                u.email = reg.Email;
                u.usertype = reg.Type;
                u.isaudited = reg.AuditingState == AuditingState.Pass;
                u.gradeid = reg.GradeId;
                u.regdate = reg.RegDate;
                u.iscompanyprotype = reg.GradePopedomInfo.UGP_IsShop;
                UserGradeInfo grade = new UserGrade().GetItem(reg.GradeId);
                if (grade != null)
                    u.gradebigimgurl = grade.UG_BigIconName;
                // Type true selects the company profile; false selects the individual profile.
                if (reg.Type)
                {
                    DRALEVIA.Model.UserInfo c = new UserInfo().GetItem(reg.UserId);
                    if (c != null)
                    {
                        u.unitname = c.Name;
                        u.linkman = c.LinkMan;
                        u.sexbool = c.Sex;
                        // Sex true is shown as 先生 and false as 女士; the same mapping is used for
                        // individuals below.
                        u.sex = c.Sex ? "先生" : "女士";
                        u.post = c.Post;
                        u.department = c.Section;
                        u.telephone = c.Telephone;
                        u.fax = c.Fax;
                        u.mobile = c.Mobile;
                        u.zipcode = c.Postcode;
                        u.address = c.Address;
                        u.manageaddress = c.BusinessAddress;
                        u.areaid = c.AreaId;
                        u.homepage = c.HomePage;
                        u.supplypro = c.MainProduct;
                        u.supplyorbuy = c.SupplyOrBuy.ToString();
                        u.character = c.Character;
                        u.mode = c.Mode;
                        u.employeetotal = c.EmployeeTotal;
                        UserTypeInfo type = new UserType().GetItem(c.UserTypeId);
                        if (type != null)
                            u.unittype = type.UT_Type;
                    }
                    u.shopannounce = new UserAnnounce().GetContent(reg.UserId);
                }
                else
                {
                    IndividualInfo p = new Individual().GetItem(reg.UserId);
                    if (p != null)
                    {
                        u.realname = p.UI_Name;
                        // The individual profile's email replaces the account email set above.
                        u.email = p.U_Email;
                        u.idcode = p.UI_Code;
                        u.sexbool = p.UI_Sex;
                        u.sex = p.UI_Sex ? "先生" : "女士";
                        u.telephone = p.Telephone;
                        u.mobile = p.UI_Mobil;
                        u.zipcode = p.UI_Postcode;
                        u.address = p.UI_Address;
                        u.areaid = p.AreaID;
                    }
                }
                // Runs for both account types, using the area id from whichever profile was
                // loaded.
                u.areaname = new Area().GetItem(u.areaid).FullNameAll;
                return u;
            }
        }

        private static UserRegInfo GetLoginUser()
        {
            // Outside a web request there are no cookies, so no member counts as logged in.
            if (HttpContext.Current == null)
                return null;
            long userId = MyConvert.GetInt64(DRALEVIA.Core.Utils.GetCookie("UserId"));
            // Ids of zero or below skip the database read.
            if (userId <= 0)
                return null;
            UserRegInfo info = new UserReg().GetItem(userId);
            // The PassWord cookie must equal the stored Password exactly, by ordinal string
            // comparison; any mismatch is treated as not logged in.
            return info != null && info.Password == DRALEVIA.Core.Utils.GetCookie("PassWord") ? info : null;
        }
    }
}
