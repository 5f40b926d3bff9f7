/*
 * Prepares the form for posting business information into the module named by the module
 * parameter, after working out who is posting. A GET needs a logged-in user. A POST from a visitor
 * checks the validation code and then either logs in with posted credentials or registers a
 * company account through RegisterNewUser, while a logged-in POST reuses the session user. Every
 * path fills gradeid, uid, isaudited and usergrade, which drive the shared checks that follow:
 * personal accounts are refused, unaudited accounts are refused unless just registered, and the
 * grade's posting limit is enforced. Finally the upload control gets the grade's picture count and
 * an attachment kind derived from the module.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Caching;
using DRALEVIA.Core;
using DRALEVIA.Template;
using DRALEVIA.Business;
using DRALEVIA.Configuration;
using DRALEVIA.Model;
using DRALEVIA.Page.Upload;

namespace DRALEVIA.Page
{
	/// <summary>
	/// post_input 的摘要说明。
	/// </summary>
	public class post_input : ForeBasePage
	{

		protected string initvalue = "";
		protected string infotypestr = "";
		protected bool ispayment = false;	//为专业会员保留的，当前版本中为false
        protected string message = "";
		protected DRALEVIA.Configuration.ModuleInfo module;
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			int uploadPicNum = 0;//用于设定图片数量
			bool isreg = false;
			string moduleFlag=XYRequest.GetString("module").Trim();
			if(moduleFlag.Equals(""))
			{
				base.GotoPage(webInfo.WebDomain+"post."+webInfo.WebSuffix);
			}
			// module is null for an unknown flag, and GetAttachmentItem then yields Unknown.
			module=moduleConfig.GetItem(moduleFlag);
			int gradeid=0;//会员等级
			long uid=0;//必需的用户名ID
			bool isaudited = false; //是否审核
			// Starts as Company, and only a false user type flag turns it into Person below.
			DRALEVIA.Model.UserType usergrade = UserType.Company;//会员属性
			if(!XYRequest.IsPost())
            {
				if(!DRALEVIA.Business.CheckUser.CheckUserLogin())
				{
					this.GotoPage(webInfo.WebDomain+"post."+webInfo.WebSuffix+"?module="+moduleFlag);
					return;
				}
				isaudited=userinfo.isaudited;
                gradeid = userinfo.gradeid;
				uid=userinfo.userid;
				//如果返回的是true，表示是企业会员
                if (!userinfo.usertype)
                {
					usergrade=DRALEVIA.Model.UserType.Person;
                }
			}
			else
			{
                if (!DRALEVIA.Business.CheckUser.CheckUserLogin())
                {
					#region 第一次提交信息

					//验证码检查
					bool val_vcode=webInfo.IsEnabledValidateCode(DRALEVIA.Configuration.ValidateCodeItem.Info);
					if(val_vcode==true)
					{
						string vc=XYRequest.GetFormString("vcode");
						// The code typed in is compared with the session value VNum without regard
						// to case.
						if(!Utils.GetSession("VNum").ToLower().Equals(vc.ToLower()))
						{
							GotoMsgBoxPage("验证码不正确！",webInfo.WebDomain+"post."+webInfo.WebSuffix+"?module="+moduleFlag);
							return;
						}
					}

					string userType=XYRequest.GetFormString("userType").Trim().ToLower();
					if(userType.Equals("user"))
					{
						string username=XYRequest.GetFormString("username");
						string password=XYRequest.GetFormString("userpwd");
						DRALEVIA.Business.UserReg userreg=new DRALEVIA.Business.UserReg();
						DRALEVIA.Model.UserRegInfo md=userreg.Login(username,password,false);
						if(md==null)
						{
							GotoMsgBoxPage("用户名或密码有误！",webInfo.WebDomain+"post."+webInfo.WebSuffix+"?module="+moduleFlag);
							return;
						}
						else
						{
							isaudited=md.A_IsAudited;
							//如果返回的是true，表示是企业会员
                            if (!md.U_Flag)
                            {
								usergrade=DRALEVIA.Model.UserType.Person;
                            }
							gradeid=md.UG_ID;
							uid=md.U_ID;
						}
					}
					// A userType that is neither user nor guest leaves uid at 0 and isaudited
					// false, so the audit check below rejects the post.
					if (userType.Equals("guest"))
					{

						long userid=RegisterNewUser();
						if(userid<=0)
						{
							GotoMsgBoxPage(message,webInfo.WebDomain+"post."+webInfo.WebSuffix+"?module="+moduleFlag);
							return;
						}  
                
						DRALEVIA.Model.UserRegInfo regUserModel= new DRALEVIA.Business.UserReg().GetItem(userid);
						// isreg marks a just-registered account, which skips the audit check so a
						// new user can post at once.
						isreg=true;
						isaudited=regUserModel.A_IsAudited;
						gradeid=regUserModel.UG_ID;
						uid=regUserModel.U_ID;
					}
					#endregion
				}
				else
				{
					//如果返回的是true，表示是企业会员
                    if (!userinfo.usertype)
                    {
                        usergrade = DRALEVIA.Model.UserType.Person;
                    }
					gradeid=userinfo.gradeid;
					isaudited=userinfo.isaudited;
					uid=userinfo.userid;
				}

			}
            if (usergrade == DRALEVIA.Model.UserType.Person)
            {
                GotoMsgBoxPage("个人会员不能发布商业信息！", webInfo.WebDomain + "post." + webInfo.WebSuffix + "?module=" + moduleFlag);
                return;
            }
			if(!isreg)
			{
				if(!isaudited)
				{
					GotoMsgBoxPage("帐号还未通过审核，请进入会员中心查看原因并完善资料！",5,webInfo.WebDomain+"user/index."+webInfo.WebSuffix);
					return;
				}
			}

			#region //检查是否超过信息发布数量的限制
			DRALEVIA.Business.UserGradePopedom userGradeInfoCountBLL=new DRALEVIA.Business.UserGradePopedom();
			DRALEVIA.Model.UserGradePopedomInfo userGradeInfoCountModel=new DRALEVIA.Model.UserGradePopedomInfo();
			userGradeInfoCountModel=userGradeInfoCountBLL.GetItem(gradeid);

			// A LimitDate of 0 turns the posting limit off. Otherwise IsAllowPostInfo decides, and
			// the refusal quotes the period in days and the module's allowed count.
			if(userGradeInfoCountModel.LimitDate!=0)
			{
				if(DRALEVIA.Business.UserGradePopedom.IsAllowPostInfo(moduleFlag,uid,gradeid)==false)
				{ 
					int maxCount=DRALEVIA.Business.UserGradePopedom.GetAllowPostInfoNumberForModule(gradeid,module.EName);
					GotoMsgBoxPage("您当前的会员等级只允许"+userGradeInfoCountModel.LimitDate+"天内发布"+maxCount+"条信息",5,webInfo.WebDomain);
					return;
				}
			}
			#endregion

			uploadPicNum =DRALEVIA.Business.UserGradePopedom.UploadPicNum(gradeid);
			// A grade allowing 0 pictures still gets one upload slot.
			if(uploadPicNum.Equals(0)) uploadPicNum=1;
			UploadManage.Upload(this,GetAttachmentItem(module),uploadPicNum,true,0);
		}
		#region 注册新会员
		/// <summary>
		/// Registers a company account from the guest form fields and returns the new user id. On
		/// failure it returns 0 or less and sets message to the reason. A missing username,
		/// password or email fails before any call is made. A positive id overwrites message with
		/// the success text.
		/// </summary>
		private long RegisterNewUser()
		{
			string username=XYRequest.GetFormString("guestusername");
			string userpwd=XYRequest.GetFormString("guestuserpwd");
			string companyname=XYRequest.GetFormString("unitname");
			string linkMan=XYRequest.GetFormString("linkman");
			string phone=XYRequest.GetFormString("telephone");
			string mobil=XYRequest.GetFormString("mobile");
			string email=XYRequest.GetFormString("email");
			//验证用户注册需要的数据
			if(string.IsNullOrEmpty(username) || username.Equals("") || string.IsNullOrEmpty(userpwd) || userpwd.Equals("") || string.IsNullOrEmpty(email)|| email.Equals(""))
			{
				message="注册失败，用户注册数据不完整";
				return 0;
			}
			long outReturn=0;
			DRALEVIA.Business.UserReg bll=new DRALEVIA.Business.UserReg();
			DRALEVIA.Model.ResisterUserReturnValue value=bll.Register(username,userpwd,"","",email,UserType.Company,companyname,linkMan,phone,mobil,out outReturn);
            if (value == DRALEVIA.Model.ResisterUserReturnValue.ExtAccountName)
            {
                message = "用户名已经被占用!";
            }
            if (value == DRALEVIA.Model.ResisterUserReturnValue.ExtEmail)
            {
                message = "邮箱已经被占用!";
            }
            if (value == DRALEVIA.Model.ResisterUserReturnValue.Error)
            {
                message = "异常错误，请检查各项数据!";
            }
            if (value == DRALEVIA.Model.ResisterUserReturnValue.IllegalAccountName)
            {
                message = "此用户名禁止注册!";
            }

			if (outReturn > 0)
			{
				message = "注册会员成功!";
			}

			return outReturn;

		}
		#endregion
		/// <summary>
		/// Chooses the attachment kind from the module's EName or PEName, testing offer, machining,
		/// investment and service in that order. The first match wins, so a module with EName
		/// service and PEName offer gets Product.
		/// </summary>
		private DRALEVIA.Model.AttachmentItem GetAttachmentItem(DRALEVIA.Configuration.ModuleInfo module)
		{
			if(module==null)
			{
				return DRALEVIA.Model.AttachmentItem.Unknown;
			}
			if(module.EName.Equals("offer") || module.PEName.Equals("offer"))
				return DRALEVIA.Model.AttachmentItem.Product;
			else
				if(module.EName.Equals("machining") || module.PEName.Equals("machining"))
					return DRALEVIA.Model.AttachmentItem.Machine;
				else
					if(module.EName.Equals("investment") || module.PEName.Equals("investment"))
						return DRALEVIA.Model.AttachmentItem.Investment;
					else
						if(module.EName.Equals("service") || module.PEName.Equals("service"))
							return DRALEVIA.Model.AttachmentItem.Service;
						else
							return DRALEVIA.Model.AttachmentItem.Unknown;
		}
 
	}
}
