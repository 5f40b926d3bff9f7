/*
 * Handles member sign-up, both showing the form and processing it. Nothing else runs unless
 * registration is enabled in the site settings. A GET fills the mode list and the
 * instant-messaging tool details for the form. A POST is processed only when its referrer is
 * exactly the register page URL. RegNewUser checks the captcha and the field rules, gathers the
 * common account data plus either enterprise or individual profile data, and passes them to the
 * business layer's Register call. It then shows a message page that links back to the form on
 * failure, or to the matching member centre on success.
 */
namespace DRALEVIA.Page
{
    using System;
    using System.Data;
    using System.Web;
    using DRALEVIA.Business;
    using DRALEVIA.Configuration;
    using DRALEVIA.Core;
    using DRALEVIA.Model;
    using UserType = DRALEVIA.Model.UserType;
    using DRALEVIA.Plugin.DZ;
    using DRALEVIA.Template;

    public class register : ForeBasePage
    {
        /// <summary>
        /// True only when the configured IM plugin is enabled; it is set together with imtoolname,
        /// and only on a GET.
        /// </summary>
        protected bool isenabledim;
        protected string imtoolname = "";
        /// <summary>
        /// Modes from the business layer for the form; only loaded on a GET.
        /// </summary>
        protected DataTable modelist = new DataTable();

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // When registration is closed, the message page links to the site URL and neither
            // branch below runs.
            if (!WebInfo.Instance.IsRegister)
            {
                base.GotoMsgBoxPage("本站暂时不开放会员注册！", 5, config.WebURL);
            }
            else if (!XYRequest.IsPost())
            {
                this.modelist = new Mode().GetDataTable();
                if (FreeCode.Instance.IM.IsEnabled)
                {
                    this.imtoolname = FreeCode.Instance.IM.Name;
                    this.isenabledim = true;
                }
            }
            else
            {
                string url = this.webInfo.WebDomain + "register." + this.webInfo.WebSuffix;
                // Convert.ToString turns a missing referrer into an empty string, which never
                // matches the register URL, so such a post is ignored.
                string referrer = Convert.ToString(HttpContext.Current.Request.UrlReferrer);
                // The comparison ignores case but needs the whole URL to match, so a referrer made
                // of the register page URL plus a query string is not accepted.
                if (url.ToLower().Equals(referrer.ToLower()))
                {
                    this.RegNewUser();
                }
            }
        }

        protected void RegNewUser()
        {
            // Any usertype other than "individual", after trimming and lower-casing, registers an
            // enterprise account.
            UserType userType = UserType.Enterprise;
            string userTypeText = XYRequest.GetFormString("usertype").Trim().ToLower();
            if (userTypeText.Equals("individual"))
            {
                userType = UserType.Indivilial;
            }
            string userName = XYRequest.GetFormString("loginname").Trim();
            string passWord = XYRequest.GetFormString("password").Trim();
            string repsw = XYRequest.GetFormString("repassword").Trim();
            // Question, answer and email are lower-cased before they are checked and stored, so
            // the answer is compared without regard to case.
            string question = XYRequest.GetFormString("question").Trim().ToLower();
            string answer = XYRequest.GetFormString("answer").Trim().ToLower();
            string email = XYRequest.GetFormString("email").Trim().ToLower();
            string validateCode = XYRequest.GetFormString("vcode").Trim().ToLower();
            // The captcha is checked only when it is enabled for user registration; the VNum
            // session value is cleared only after a correct code.
            if (this.webInfo.IsEnabledValidateCode(ValidateCodeItem.User_Reg))
            {
                if (!this.CheckCode(validateCode))
                {
                    base.GotoMsgBoxPage("请输入验证码或输入的验证码不正确！", 5, this.webInfo.WebDomain + "register." + this.webInfo.WebSuffix);
                    return;
                }
                DRALEVIA.Core.Utils.ClearSession("VNum");
            }
            string msg = "";
            // Each failed rule appends its own message to msg, so all problems are reported at
            // once; for example, a 3-character name with mismatched passwords gives two messages.
            // Names must be 4 to 15 characters long and must not contain Chinese characters.
            if (DRALEVIA.Core.Utils.IsIncludeChineseCode(userName) || ((userName.Length < 4) || (userName.Length > 15)))
            {
                msg = "用户名不能包含中文,且长度必须在4～15位之间<br/>";
            }
            if (!passWord.Equals(repsw))
            {
                msg = msg + "两次密码输入不一致<br/>";
            }
            // The length is taken from the trimmed password; 6 to 20 characters inclusive passes.
            if ((passWord.Length < 6) || (passWord.Length > 20))
            {
                msg = msg + "密码长度必须在6～20为之间<br/>";
            }
            // Question and answer must differ and each must have at least 6 characters after
            // trimming and lower-casing, so "MyPet1" and "mypet1" count as equal and fail.
            if ((question.Equals(answer) || (question.Length < 6)) || (answer.Length < 6))
            {
                msg = msg + "问题和答案不能一致，且必须在6个字符以上<br/>";
            }
            // Any collected message stops registration and sends the user back to the form.
            if (!msg.Equals(""))
            {
                base.GotoMsgBoxPage(msg, 5, this.webInfo.WebDomain + "register." + this.webInfo.WebSuffix);
            }
            else
            {
                // Account data common to both types; the enterprise and individual profile objects
                // stay null unless their branch below fills them.
                UserRegInfo userregInfo = new UserRegInfo();
                DRALEVIA.Model.UserInfo userInfo = null;
                IndividualInfo individualInfo = null;
                userregInfo.LoginName = userName;
                // Only the MD5 result, computed with the configured Md5value, is stored, not the
                // plain password.
                userregInfo.Password = SecurityUtil.MD5(passWord, Security.Instance.Md5value);
                userregInfo.Question = question;
                userregInfo.Answer = answer;
                userregInfo.Email = email;
                userregInfo.RegDate = DateTime.Now;
                // userregInfo.Type is set to true only in this branch; for individual accounts it
                // is left unset here.
                if (userType == UserType.Enterprise)
                {
                    userregInfo.Type = true;
                    string tradeIds = XYRequest.GetFormString("tradeid");
                    string linkMen = XYRequest.GetFormString("linkman").Trim();
                    string sex = XYRequest.GetFormString("sex").Trim();
                    string telephone = XYRequest.GetFormString("telephone").Trim();
                    string fax = XYRequest.GetFormString("fax").Trim();
                    string mobile = XYRequest.GetFormString("mobile").Trim();
                    string section = XYRequest.GetFormString("section").Trim();
                    string post = XYRequest.GetFormString("post").Trim();
                    string areaId = XYRequest.GetFormString("areaid").Trim();
                    string zipCode = XYRequest.GetFormString("zipcode").Trim();
                    string address = XYRequest.GetFormString("address").Trim();
                    string homePage = XYRequest.GetFormString("homepage").Trim();
                    string im = XYRequest.GetFormString("im").Trim();
                    string enterpriseName = XYRequest.GetFormString("enterprisename").Trim();
                    string character = XYRequest.GetFormString("character").Trim();
                    string typeId = XYRequest.GetFormString("typeid").Trim();
                    string userTrading = XYRequest.GetFormString("way").Trim();
                    string mode = XYRequest.GetFormString("bussinessmode").Trim();
                    string moneyType = XYRequest.GetFormString("moneytype").Trim();
                    string registeredCapital = XYRequest.GetFormString("regcapital").Trim();
                    string regYear = XYRequest.GetFormString("foundyear").Trim();
                    string regAreaId = XYRequest.GetFormString("regareaid").Trim();
                    string businessAddress = XYRequest.GetFormString("operateaddress").Trim();
                    string employeeTotal = XYRequest.GetFormString("employeenumber").Trim();
                    string supplyPro = XYRequest.GetFormString("supplyproduct").Trim();
                    string buyPro = XYRequest.GetFormString("buyproduct").Trim();
                    string synopsis = XYRequest.GetFormString("synopsis").Trim();
                    userInfo = new DRALEVIA.Model.UserInfo();
                    userInfo.TradeIds = DRALEVIA.Core.Utils.AppendComma(tradeIds);
                    userInfo.AreaId = MyConvert.GetInt32(areaId);
                    userInfo.RegAreaId = MyConvert.GetInt32(regAreaId);
                    userInfo.Address = address;
                    userInfo.Character = character;
                    userInfo.HomePage = homePage;
                    userInfo.License = "";
                    userInfo.LinkMan = linkMen;
                    userInfo.Mobile = mobile;
                    userInfo.Name = enterpriseName;
                    userInfo.EmployeeTotal = employeeTotal;
                    userInfo.Postcode = zipCode;
                    userInfo.Postcode = zipCode;
                    userInfo.Synopsis = synopsis;
                    userInfo.UserTypeId = MyConvert.GetInt64(typeId);
                    // Sex is stored as a boolean: only the value "1" gives true.
                    userInfo.Sex = sex.Equals("1");
                    userInfo.BuyPro = buyPro;
                    userInfo.Post = post;
                    userInfo.Section = section;
                    userInfo.SupplyPro = supplyPro;
                    // The way field maps "supply" to 1, "buy" to 2 and "both" to 3; any other
                    // value leaves SupplyOrBuy unset here.
                    if (userTrading.Equals("supply"))
                    {
                        userInfo.SupplyOrBuy = 1;
                    }
                    if (userTrading.Equals("buy"))
                    {
                        userInfo.SupplyOrBuy = 2;
                    }
                    if (userTrading.Equals("both"))
                    {
                        userInfo.SupplyOrBuy = 3;
                    }
                    userInfo.Mode = mode;
                    userInfo.RegisteredCapital = MyConvert.GetDecimal(registeredCapital);
                    userInfo.RegYear = MyConvert.GetInt32(regYear);
                    userInfo.BusinessAddress = businessAddress;
                    userInfo.Mode = mode;
                    userInfo.MainProduct = buyPro;
                    userInfo.MoneyType = moneyType;
                    userInfo.IM = im;
                    userInfo.Telephone = telephone;
                    userInfo.Fax = fax;
                }
                // Individual profile fields come from the i_-prefixed form fields; the email from
                // the common fields is copied in, and UI_Flag is set to 1.
                if (userType == UserType.Indivilial)
                {
                    userType = UserType.Indivilial;
                    string realname = XYRequest.GetFormString("i_realname").Trim();
                    string individualSex = XYRequest.GetFormString("i_sex");
                    string idCard = XYRequest.GetFormString("i_idcard").Trim();
                    string individualTelephone = XYRequest.GetFormString("i_telephone").Trim();
                    string individualMobile = XYRequest.GetFormString("i_mobile").Trim();
                    string individualAreaId = XYRequest.GetFormString("i_areaid").Trim();
                    string individualZipCode = XYRequest.GetFormString("i_zipcode").Trim();
                    string individualAddress = XYRequest.GetFormString("i_address").Trim();
                    individualInfo = new IndividualInfo();
                    individualInfo.UI_Address = individualAddress;
                    individualInfo.UI_Name = realname;
                    individualInfo.UI_Sex = individualSex.Equals("1");
                    individualInfo.UI_Code = idCard;
                    individualInfo.AreaID = MyConvert.GetInt32(individualAreaId);
                    individualInfo.U_Email = email;
                    individualInfo.UI_Flag = 1;
                    individualInfo.Telephone = individualTelephone;
                    individualInfo.UI_Postcode = individualZipCode;
                    individualInfo.UI_Mobil = individualMobile;
                }
                // userType is either Enterprise or Indivilial, so exactly one of userInfo and
                // individualInfo is non-null when passed to Register.
                long newUserId = 0L;
                ResisterUserReturnValue result = new Business.UserReg().Register(userregInfo, userInfo, individualInfo, out newUserId);
                // msg is empty at this point because validation passed; each of these four failure
                // results sets its own message, and any other result is treated as success.
                if (result == ResisterUserReturnValue.UsernameExist)
                {
                    msg = "注册失败，用户名已经被占用";
                }
                if (result == ResisterUserReturnValue.EmailExist)
                {
                    msg = "注册失败，邮箱已经被占用";
                }
                if (result == ResisterUserReturnValue.Exception)
                {
                    msg = "注册失败，异常错误，请检查各项数据";
                }
                if (result == ResisterUserReturnValue.UsernameBlacklist)
                {
                    msg = "注册失败，此用户名禁止注册";
                }
                if (!msg.Equals(""))
                {
                    base.GotoMsgBoxPage(msg, 5, this.webInfo.WebDomain + "register." + this.webInfo.WebSuffix);
                }
                else
                {
                    string redirectUrl = "";
                    // Enterprise accounts are sent to the user centre and individual accounts to
                    // the person centre.
                    if (userType == UserType.Enterprise)
                    {
                        redirectUrl = this.webInfo.WebDomain + "user/index." + this.webInfo.WebSuffix;
                    }
                    else
                    {
                        redirectUrl = this.webInfo.WebDomain + "person/index." + this.webInfo.WebSuffix;
                    }
                    msg = "注册成功，系统将自动进入会员中心...";
                    base.GotoMsgBoxPage(msg, 5, redirectUrl);
                }
            }
        }
    }
}
