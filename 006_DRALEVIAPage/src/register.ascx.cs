/*
 * Runs the member registration page. A GET loads the business-mode table and, when the IM feature
 * is enabled, its name for the template. A POST registers a user, but only when the HTTP referrer
 * is this site's own register page. RegNewUser reads the form, checks the optional captcha against
 * the "VNum" session value and validates the username, password and question/answer. It then
 * builds a UserRegInfo plus either a UserInfo (enterprise) or an IndividualInfo (individual) and
 * passes them to UserReg.Register. Every path through RegNewUser ends in GotoMsgBoxPage: back to
 * the register page on failure, or to the matching member center on success.
 */
using System;
using System.Data;
using DRALEVIA.Template;
using DRALEVIA.Model;
using DRALEVIA.Label;
using DRALEVIA.Core;
using DRALEVIA.Business;
using DRALEVIA.Cache;
using System.Net.Mail;
using DRALEVIA.Configuration;
namespace DRALEVIA.Page
{
    public partial class register : ForeBasePage
    {
        #region 自定义成员字段

        /// <summary>
        /// Filled only on GET requests; on a POST it stays an empty table with no columns.
        /// </summary>
        protected DataTable modelist = new DataTable();
        protected string imtoolname = "";
        /// <summary>
        /// Stays false on POST requests or when IM is disabled, and imtoolname then stays empty.
        /// </summary>
        protected bool isenabledim = false;

        #endregion
        
        #region OnLoad 事件处理方法
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // When registration is closed, every request, GET or POST, goes to the message page
            // with the site root as target, and nothing else runs.
            if (!webInfo.IsRegister)
            {
                this.GotoMsgBoxPage("本站暂时不开放会员注册！",5,config.WebURL);
                return;
            }
            if (!XYRequest.IsPost())
            {
                this.modelist = new Business.Mode().GetDataTable();
                if (FreeCode.Instance.IM.IsEnabled)
                {
                    this.imtoolname = FreeCode.Instance.IM.Name;
                    this.isenabledim = true;
                }
            }
            else
            {
                // The expected referrer is WebDomain + "register." + WebSuffix, compared ignoring
                // case. A missing referrer becomes "" and never matches. Such a POST neither
                // registers nor loads the mode list.
                string strPath = webInfo.WebDomain + "register." + webInfo.WebSuffix;
                Uri referrer = System.Web.HttpContext.Current.Request.UrlReferrer;
                string strReferrer = referrer == null ? "" : referrer.ToString();
                if (strPath.ToLower().Equals(strReferrer.ToLower()))
                {
                    this.RegNewUser();
                }  
            }
        }
        #endregion
        
        #region protected 自定义方法
        /// <summary>
        /// 注册新用户
        /// </summary>
        protected void RegNewUser()
        {
            // Enterprise is the default: any usertype other than "individual" after trimming and
            // lowercasing, including an empty one, registers an enterprise account.
            UserType usertype = UserType.Enterprise;
            string strusertype = XYRequest.GetFormString("usertype").Trim().ToLower();

            if (strusertype.Equals("individual"))
            {
                usertype = UserType.Individual;
            }
            string username = XYRequest.GetFormString("loginname").Trim();
            string password = XYRequest.GetFormString("password").Trim();
            string passwordtest = XYRequest.GetFormString("repassword").Trim();           
            // Question and answer are lowercased before both validation and storage, so "MyPet1"
            // and "mypet1" are treated as the same text.
            string question = XYRequest.GetFormString("question").Trim().ToLower();
            string answer = XYRequest.GetFormString("answer").Trim().ToLower();
            string email = XYRequest.GetFormString("email").Trim().ToLower();
            string vcode = XYRequest.GetFormString("vcode").Trim().ToLower();
            if (webInfo.IsEnabledValidateCode(ValidateCodeItem.Register))
            {
                // A missing session code sends the user back before any comparison. Otherwise the
                // code is read and removed at once, so each captcha is good for one attempt
                // whether it matches or not.
                if (Core.Utils.GetSession("VNum") == "")
                {  
                    this.GotoMsgBoxPage("请输入验证码", 5, webInfo.WebDomain + "register." + webInfo.WebSuffix);
                    return;
                }

                string sessionvcode = Core.Utils.GetSession("VNum");
                System.Web.HttpContext.Current.Session.Remove("VNum");
                // Comparison ignores case, so a session code "Ab3d" accepts the input "AB3D".
                if (sessionvcode.ToLower() != vcode.ToLower())
                {
                    this.GotoMsgBoxPage("验证码不正确", 5, webInfo.WebDomain + "register." + webInfo.WebSuffix);
                    return;
                }
            }
            // All failures are collected into one message joined by <br/>, so the user sees every
            // problem at once. For example, a 3-character username plus a 5-character password
            // produce two lines.
            string message = "";
            // Usernames must be 4 to 15 characters after trimming and contain no Chinese
            // characters.
            if (Core.Utils.IsIncludeChineseCode(username) || username.Length < 4 || username.Length > 15)
            {
                message = "用户名不能包含中文,且长度必须在4～15位之间<br/>";
            }
            if (!password.Equals(passwordtest))
            {
                message += "两次密码输入不一致<br/>";
            }
            // Length is measured after trimming, so surrounding spaces do not count toward the 6
            // to 20 range.
            if (password.Length < 6 || password.Length > 20)
            {
                message += "密码长度必须在6～20为之间<br/>";
            }
            
            // Question and answer must each have at least 6 characters and must differ. "pet123"
            // for both fails, even with different original casing.
            if (question.Equals(answer) || question.Length<6 || answer.Length<6)
            {
                message += "问题和答案不能一致，且必须在6个字符以上<br/>";
            }
            if (!message.Equals(""))
            {
                this.GotoMsgBoxPage(message, 5, webInfo.WebDomain + "register." + webInfo.WebSuffix);
                return;
            }
            UserRegInfo userreginfo = new UserRegInfo();
            UserInfo userinfo = null;
            IndividualInfo userindividualinfo = null;
            userreginfo.U_Name = username;
            // The stored value is the result of SecurityUtil.MD5 over the password and the
            // configured Md5value, not the typed text.
            userreginfo.U_PassWord = SecurityUtil.MD5(password, Configuration.Security.Instance.Md5value);
            userreginfo.U_Question = question;
            userreginfo.U_Answer = answer;
            userreginfo.U_Email = email;
            userreginfo.U_RegDate = DateTime.Now;

            if (usertype == UserType.Enterprise)
            {
                // Only the enterprise branch sets U_Flag; the individual branch leaves it
                // untouched.
                userreginfo.U_Flag = true;

                string linkman = XYRequest.GetFormString("linkman").Trim();
                string sex = XYRequest.GetFormString("sex").Trim();
                string telephone = XYRequest.GetFormString("telephone").Trim();
                string fax = XYRequest.GetFormString("fax").Trim();
                string mobile = XYRequest.GetFormString("mobile").Trim();
                string section = XYRequest.GetFormString("section").Trim();
                string post = XYRequest.GetFormString("post").Trim();
                string areaid = XYRequest.GetFormString("areaid").Trim();
                string zipcode = XYRequest.GetFormString("zipcode").Trim();
                string address = XYRequest.GetFormString("address").Trim();
                string homepage = XYRequest.GetFormString("homepage").Trim();
                string im = XYRequest.GetFormString("im").Trim();

                string enterprisename = XYRequest.GetFormString("enterprisename").Trim();
                string character = XYRequest.GetFormString("character").Trim();
                string typeid = XYRequest.GetFormString("typeid").Trim();
                string way = XYRequest.GetFormString("way").Trim();
                string bussinessmode = XYRequest.GetFormString("bussinessmode").Trim();
                string moneytype = XYRequest.GetFormString("moneytype").Trim();
                string regcapital = XYRequest.GetFormString("regcapital").Trim();
                string foundyear = XYRequest.GetFormString("foundyear").Trim();
                string regareaid = XYRequest.GetFormString("regareaid").Trim();
                string operateaddress = XYRequest.GetFormString("operateaddress").Trim();
                string employeenumber = XYRequest.GetFormString("employeenumber").Trim();
                string supplyproduct = XYRequest.GetFormString("supplyproduct").Trim();
                string buyproduct = XYRequest.GetFormString("buyproduct").Trim();
                string synopsis = XYRequest.GetFormString("synopsis").Trim();
                
                userinfo=new UserInfo();
                // Area and region ids, type id, capital and founding year pass through MyConvert
                // instead of being used as raw text.
                userinfo.Area_ID=MyConvert.GetInt32(areaid);
                userinfo.AC_ID = MyConvert.GetInt32(regareaid);
                userinfo.UI_Area = address;
                userinfo.UI_Character = character;
                userinfo.UI_HomePage  = homepage;
                userinfo.UI_License   = "";
                userinfo.UI_LinkMan   = linkman;
                userinfo.UI_Mobil     = mobile;
                userinfo.UI_Name      = enterprisename;
                userinfo.UI_Number    = employeenumber;
                userinfo.UI_Postcode  = zipcode;
                userinfo.UI_Postcode  = zipcode;
                userinfo.UI_Synopsis  = synopsis;
                userinfo.UT_ID        = MyConvert.GetInt64(typeid);
                // Only the exact value "1" maps to true; anything else, including empty, maps to
                // false.
                userinfo.UI_Sex       = sex.Equals("1") ? true : false;
                userinfo.U_Type       = 1;
                userinfo.U_BuyProduct = buyproduct;
                userinfo.U_Post       = post;
                userinfo.U_Section    = section;
                userinfo.U_SupplyProduct = supplyproduct;
                // way maps "supply" to 1, "buy" to 2 and "both" to 3, case-sensitively. Any other
                // value leaves U_Way as the new object had it.
                if (way.Equals("supply"))
                {
                    userinfo.U_Way = 1; 
                }
                if (way.Equals("buy"))
                {
                    userinfo.U_Way = 2; 
                }
                if (way.Equals("both"))
                {
                    userinfo.U_Way = 3; 
                }

                userinfo.U_Mode = bussinessmode;
                userinfo.U_Money = MyConvert.GetDecimal(regcapital);
                userinfo.U_Year = MyConvert.GetInt32(foundyear);
                userinfo.U_Address = operateaddress;
                userinfo.U_Mode = bussinessmode;
                userinfo.U_PType = buyproduct;
                userinfo.U_MoneyType = moneytype;
                userinfo.IM = im;
                userinfo.Telephone = telephone;
                userinfo.Fax = fax;
            }
            // Only one of userinfo and userindividualinfo is built, so Register always gets one of
            // them as null, depending on the account type.
            if (usertype == UserType.Individual)
            {
                usertype = UserType.Individual;
                string i_realname = XYRequest.GetFormString("i_realname").Trim();
                string i_sex = XYRequest.GetFormString("i_sex");
                string i_idcard = XYRequest.GetFormString("i_idcard").Trim();
                string i_telephone = XYRequest.GetFormString("i_telephone").Trim();
                string i_mobile = XYRequest.GetFormString("i_mobile").Trim();
                string i_areaid = XYRequest.GetFormString("i_areaid").Trim();
                string i_zipcode = XYRequest.GetFormString("i_zipcode").Trim();
                string i_address = XYRequest.GetFormString("i_address").Trim();
                userindividualinfo = new IndividualInfo();
                userindividualinfo.UI_Address = i_address;
                userindividualinfo.UI_Name = i_realname;
                // Same "1" means true rule as the enterprise sex field. The email from the shared
                // form is copied here too.
                userindividualinfo.UI_Sex = i_sex.Equals("1") ? true : false;
                userindividualinfo.UI_Code = i_idcard;
                userindividualinfo.AreaID = MyConvert.GetInt32(i_areaid);
                userindividualinfo.U_Email = email;
                userindividualinfo.UI_Flag = 1;
                userindividualinfo.Telephone = i_telephone;
                userindividualinfo.UI_Postcode = i_zipcode;
                userindividualinfo.UI_Mobil = i_mobile;
            }

            // Register fills userid through the out parameter; this page does not use it
            // afterward.
            long userid = 0;
            ResisterUserReturnValue ret = new UserReg().Register(userreginfo, userinfo, userindividualinfo, out userid);
            // Each known failure code sets its own message. Any other return value leaves message
            // empty and falls through to the success redirect. message is known to be empty at
            // this point because validation errors returned earlier.
            if (ret == ResisterUserReturnValue.UserNameHasBeenUsed)
            {
                message = "注册失败，用户名已经被占用";
            }
            if (ret == ResisterUserReturnValue.EmailHasBeenUsed)
            {
                message = "注册失败，邮箱已经被占用";
            }
            if (ret == ResisterUserReturnValue.Exceptionerror)
            {
                message = "注册失败，异常错误，请检查各项数据";
            }
            if (ret == ResisterUserReturnValue.UserNameHasBeenInvalid)
            {
                message = "注册失败，此用户名禁止注册";
            }
            if (!message.Equals(""))
            {
                this.GotoMsgBoxPage(message, 5, webInfo.WebDomain + "register." + webInfo.WebSuffix);
                return;
            }


            // The success target depends on the account type: user/index for enterprise accounts,
            // person/index for individual ones.
            string returnurl = "";
            if (usertype == UserType.Enterprise)
            {
                returnurl = webInfo.WebDomain + "user/index." + webInfo.WebSuffix;
            }
            else
            {
                returnurl = webInfo.WebDomain + "person/index." + webInfo.WebSuffix;
            }
            message = "注册成功，系统将自动进入会员中心...";
            this.GotoMsgBoxPage(message, 5, returnurl);
        }
        #endregion
    }
}
