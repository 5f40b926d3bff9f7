/*
 * Prepares the information posting form for a chosen module: it decides who is posting and whether
 * they may post, then hands off to the upload manager. A GET request needs a logged-in member. A
 * POST without a login either signs in by username and password, after an optional verification
 * code, or registers a guest account through RegisterNewUser. Person-type members are refused,
 * unaudited existing accounts are sent to the member center, and the member grade's posting quota
 * and picture allowance are applied. GetAttachmentItem maps the module to the attachment category
 * that is passed to the upload call.
 */
using System;
using System.Data;
using DRALEVIA.Configuration;
using DRALEVIA.Core;
using DRALEVIA.Model;
using DRALEVIA.Business;
using DRALEVIA.Plugin;
using DRALEVIA.Page.Upload;

namespace DRALEVIA.Page
{
	public class post_input : ForeBasePage
	{
		protected string initvalue = "";
		protected string infotypestr = "";
		/// <summary>
		/// Holds the outcome text from RegisterNewUser; OnLoad shows it when registration returns
		/// no id.
		/// </summary>
		protected string message = "";
		protected bool ispayment = false;
		protected ModuleInfo module;
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			int MaxNum = 0;
			bool IsNewUser = false;
			string ModuleName = XYRequest.GetString("module").Trim();
			if (ModuleName.Equals(""))
			{
				GotoPage(webInfo.WebDomain + "post." + webInfo.WebSuffix);
			}
			this.module = this.moduleConfig.GetItem(ModuleName);
			int UsergradeId = 0;
			long userId = 0;
            bool IsValidate = false;
            // Defaults to a business user; only a usertype flag of false switches it to Person,
            // which blocks posting below.
            DRALEVIA.Model.UserType usertype = UserType.User;
			// Each branch fills the same three values (audit flag, grade id and user id) from
			// whichever identity applies, so the checks after the branches do not depend on how
			// the user was found.
			if (!XYRequest.IsPost())//非POST请求
			{
                if (CheckUser.CheckUserLogin() == false)
                {
                    GotoPage(webInfo.WebDomain + "post." + webInfo.WebSuffix + "?module=" + ModuleName);
                    return;
                }
                else
                {
                    IsValidate = userinfo.isaudited;
                    UsergradeId = userinfo.gradeid;
                    userId = userinfo.userid;
                    if(userinfo.usertype == false)
                    {
                        usertype = UserType.Person;
                    }
				}
			}
			else//如果是POST请求
			{
                if (CheckUser.CheckUserLogin() == false)
                {
                    if (webInfo.IsEnabledValidateCode(ValidateCodeItem.InfoPost) == true)
                    {
                        string MyCode = XYRequest.GetFormString("vcode");
                        if (CheckCode(MyCode) == false)
                        {
                            string ErrorMsg = "验证码不正确！";
                            GotoMsgBoxPage(ErrorMsg, webInfo.WebDomain + "post." + webInfo.WebSuffix + "?module=" + ModuleName);
                            return;
                        }
                    }
                    // The value is trimmed and lower-cased, so only "user" and "guest" match; any
                    // other value leaves IsValidate false, and the request then ends at the audit
                    // check below.
                    string userType = XYRequest.GetFormString("userType").Trim().ToLower();
                    if (userType.Equals("user"))
                    {
                        string userName = XYRequest.GetFormString("username");
                        string password = XYRequest.GetFormString("userpwd");
                        UserReg user = new UserReg();
                        UserRegInfo userReginfo = user.Login(userName, password, false);

                        if (userReginfo == null)
                        {
                            string ErrorMsg = "用户名或密码有误！";
                            GotoMsgBoxPage(ErrorMsg, webInfo.WebDomain + "post." + webInfo.WebSuffix + "?module=" + ModuleName);
                            return;
                        }
                        IsValidate = userReginfo.AuditingState == AuditingState.Y;
                        if (userReginfo.Type == false)
                        {
                            usertype = UserType.Person;
                        }
                        UsergradeId = userReginfo.GradeId;
                        userId = userReginfo.UserId;
                    }
                    if (userType.Equals("guest"))
                    {
                        // Registration failures return zero and leave the reason in message, which
                        // becomes the error text.
                        long UserId = this.RegisterNewUser();
                        if (UserId <= 0)
                        {
                            GotoMsgBoxPage(this.message, webInfo.WebDomain + "post." + webInfo.WebSuffix + "?module=" + ModuleName);
                            return;
                        }
                        UserReg userReg = new UserReg();
                        UserRegInfo userinfo = userReg.GetItem(UserId);
                        // Marks the account as created in this request, so the audit check below
                        // is skipped for it.
                        IsNewUser = true;

                        IsValidate = userinfo.AuditingState == AuditingState.Y;
                        UsergradeId = userinfo.GradeId;
                        userId = userinfo.UserId;
                    }
                }
                else
                {
                    if (userinfo.usertype == false)
                    {
                        usertype = UserType.Person;
                    }
                    UsergradeId = userinfo.gradeid;
                    IsValidate = userinfo.isaudited;
                    userId = userinfo.userid;
                }
			}
            if (usertype == UserType.Person)
            {
                GotoMsgBoxPage("个人会员不能发布商业信息！", webInfo.WebDomain + "post." + webInfo.WebSuffix + "?module=" + ModuleName);
                return;
            }
            // Only existing accounts must already be audited; a guest registered just now may
            // still be pending.
            if(IsNewUser==false)
            {
                if (IsValidate == false)
                {
                    GotoMsgBoxPage("帐号还未通过审核，请进入会员中心查看原因并完善资料！", 5, webInfo.WebDomain + "user/index." + webInfo.WebSuffix);
                    return;
                }
            }
            
            UserGradePopedom usergradepop = new UserGradePopedom();
            UserGradePopedomInfo usergradepopinfo = new UserGradePopedomInfo();
            usergradepopinfo= usergradepop.GetItem(UsergradeId);
            // The time-window quota check runs only when the grade's LimitDate is not zero.
            if (!usergradepopinfo.LimitDate.Equals(0))
            {
                if (!UserGradePopedom.IsAllowPostInfo(ModuleName, userId, UsergradeId))
                {
                    //取得当前会员组在设定的时间内最多能发布的信息数
                    int MaxValue = UserGradePopedom.GetAllowPostInfoNumberForModule(UsergradeId, module.EName);
                    // With LimitDate 7 and MaxValue 20, the message says this grade may post 20
                    // items within 7 days.
                    GotoMsgBoxPage("您当前的会员等级只允许" + usergradepopinfo.LimitDate + "天内发布" + MaxValue + "条信息",5, webInfo.WebDomain);
                    return;
                }
            }
            //取得当前用户组能够上传的图片数量
            MaxNum = UserGradePopedom.UploadPicNum(UsergradeId);
            // A grade allowance of zero is raised to one, so the form accepts at least one
            // picture.
            if (MaxNum.Equals(0))
            {
                MaxNum = 1;
            }
            // post_result makes the same call with the newly inserted id; here 0 is passed because
            // nothing has been inserted yet.
            UploadManage.Upload(this, GetAttachmentItem(module), MaxNum, true, 0);
        }

        /// <summary>
        /// Registers a business-type account from the guest fields of the form and returns its new
        /// id, or zero with message set to the reason. Username, password and email are required.
        /// The register result is checked for duplicate name, duplicate email, exception and banned
        /// name in that order, and any other result counts as success.
        /// </summary>
        private long RegisterNewUser()
{
	string userName = XYRequest.GetFormString("guestusername");
	string password = XYRequest.GetFormString("guestuserpwd");
	string unitName = XYRequest.GetFormString("unitname");
	string linkMan = XYRequest.GetFormString("linkman");
	string telephone = XYRequest.GetFormString("telephone");
	string mobile = XYRequest.GetFormString("mobile");
	string email = XYRequest.GetFormString("email");
    if (string.IsNullOrEmpty(userName) || userName.Equals("")
        || string.IsNullOrEmpty(password) || password.Equals("")
        || string.IsNullOrEmpty(email) || email.Equals(""))
    {
        message = "注册失败，用户注册数据不完整";
        return 0;
    }
    long UserId = 0;
	UserReg bll = new UserReg();
	// The new account's id comes back through the out parameter.
	ResisterUserReturnValue returnValue = bll.Register(userName, password, "", "", email, UserType.User, unitName, linkMan, telephone, mobile, out UserId);
	if (returnValue == ResisterUserReturnValue.UserNameRepeat)
    {
        message = "用户名已经被占用!";
        return 0;
    }

	if (returnValue == ResisterUserReturnValue.EmailRepeat)
    {
        message = "邮箱已经被占用!";
        return 0;
    }

	if (returnValue == ResisterUserReturnValue.Exception)
    {
        message = "异常错误，请检查各项数据!";
        return 0;
    }

	if (returnValue == ResisterUserReturnValue.Ban)
    {
        message = "此用户名禁止注册!";
        return 0;
    }

    message = "注册会员成功!";
    return UserId;
}
/// <summary>
/// 根据当前模块获取当前模块附件类型
/// </summary>
/// <param name="module"></param>
/// <returns></returns>
        private AttachmentItem GetAttachmentItem(ModuleInfo module)
		{
			if (module == null)
			{
				return AttachmentItem.Attachment;
			}
			if (module.EName.Equals("offer")||module.PEName.Equals("offer"))
			{
				return AttachmentItem.FImg;
			}
			if (module.EName.Equals("machining") || module.PEName.Equals("machining"))
			{
				return AttachmentItem.WImg;
			}
			if (module.EName.Equals("investment") || module.PEName.Equals("investment"))
			{
				return AttachmentItem.JImg;
			}
			if (module.EName.Equals("service") || module.PEName.Equals("service"))
			{
				return AttachmentItem.ZImg;
			}

            return AttachmentItem.Attachment;
		}
	}
}
