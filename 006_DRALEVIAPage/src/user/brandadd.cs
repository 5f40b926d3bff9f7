/*
 * Lets a member publish a brand entry. On each load it reads the permissions of the member's grade
 * and, when that grade has a day limit, checks whether another brand post is allowed. A POST then
 * inserts the entry through add, which passes the new ID back so the upload step can attach
 * pictures to it. The outcome text set by add is shown in a message box only after the upload
 * handling has run.
 */
using System;

using DRALEVIA.Business;
using DRALEVIA.Configuration;
using DRALEVIA.Core;
using DRALEVIA.Model;
using DRALEVIA.Template;
using DRALEVIA.Page.Upload;

namespace DRALEVIA.Page.user
{
	/// <summary>
	/// 添加品牌信息
	/// </summary>
	public class brandadd : UserBasePage
	{
		#region 全局变量
		private DRALEVIA.Business.UserInfo userBLL = new DRALEVIA.Business.UserInfo();
		private UserGradePopedom ugpBLL = new UserGradePopedom();
		private UserGradePopedomInfo ugpinfo = new UserGradePopedomInfo();
		/// <summary>添加的结果，图片保存后以消息框显示</summary>
		private string addmsg = "";
		#endregion

		#region Page_Load和Init动作
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			pageinfo.PageTitle = "发布品牌信息";
			pageinfo.TabName = "u_Barnd";
			// Stays 0 on a GET; on a POST add sets it from the ID returned by Insert.
			long infoID = 0;
			ugpinfo = ugpBLL.GetItem(userinfo.gradeid);
			//检查要计时间限制信息条数
			if(!ugpinfo.LimitDate.Equals(0))
			{
				if(!UserGradePopedom.IsAllowPostInfo("brand",userinfo.userid,userinfo.gradeid))
				{
					GotoMsgBoxPage("您当前的会员等级只容许" + ugpinfo.LimitDate + "天内发布" + UserGradePopedom.GetAllowPostInfoNumberForModule(userinfo.gradeid,"brand") + "条信息",5,config.WebURL + "user/infoselect." + config.Suffix);
				}
			}
			if(XYRequest.IsPost())
			{
				add(ref infoID);
			}
			// A grade whose picture limit is 0 is still given one upload slot.
			int num = UserGradePopedom.UploadPicNum(userinfo.gradeid);
			if(num.Equals(0))
			{
				num=1;
			}
			DRALEVIA.Page.Upload.UploadManage.Upload(this,DRALEVIA.Model.AttachmentItem.Brand,num,false,infoID);
			if(addmsg != "")
			{
				GotoMsgBoxPage(addmsg,config.WebURL + "user/brandlist." + config.Suffix);
			}
		}
		#endregion
		

		#region 添加一条品牌信息add
		private void add(ref long infoID)
		{
			long ID = 0;
			Brand bll = new Brand();
			BrandInfo infobrand = new BrandInfo();
			infobrand.UserID = userinfo.userid;
			// Convert.ToInt64 throws on non-null text that is not a number, such as an empty
			// string.
			infobrand.SortID = Convert.ToInt64(XYRequest.GetFormString("supplyid"));
			infobrand.Title = XYRequest.GetFormString("txtname");
			infobrand.InfoContent = DRALEVIA.Core.Utils.RemoveHTMLForEditor(XYRequest.GetFormString("txtsm"));
			int _result = 0;
			_result = bll.Insert(infobrand,out ID);
			infoID = ID;
			//加增加信息虚拟币『提示发布会员信息如果投放最业界域名虚拟奖励xx个虚拟币』
			WebInfo _webInfo = WebInfo.Instance;
			// The virtual-currency reward for posting is granted whenever the site sets a positive
			// amount, and this runs before _result is checked.
			if(_webInfo.IssueInfoAddWebMoney > 0)
			{
				UserFictitiouCount userFictitiouBLL = new UserFictitiouCount();
				userFictitiouBLL.UpdateUserFictitiouCount(userinfo.userid,_webInfo.IssueInfoAddWebMoney);
			}
			// An Insert result of zero or more counts as success; if the site audits new entries,
			// the new ID is then marked as being audited under the u_Barnd name.
			if(_result >= 0)
			{
				if(webInfo.InsertInfoAuditingType)
				{
					DRALEVIA.Business.Auditing auditBLL = new DRALEVIA.Business.Auditing();
					auditBLL.UpdatesAuditing(ID ,"u_Barnd" ,DRALEVIA.Model.AuditingState.Auditing);
				}
				addmsg = "添加成功！";
			}
			else
			{
				addmsg = "添加失败！";
			}
		}
		#endregion
	}
}
