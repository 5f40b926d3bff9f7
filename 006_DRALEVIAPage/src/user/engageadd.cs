/*
 * Serves the member's form for adding a recruitment listing. A first load fills eu and ur with the
 * logged-in member's profile and registration records for the form, and a post hands off to
 * Insert.
 */
using System;
using System.Web;
using DRALEVIA.Page.Upload;
using DRALEVIA.Page;
using DRALEVIA.Core;
using DRALEVIA.Business;
using DRALEVIA.Template;
using DRALEVIA.Model;

namespace DRALEVIA.Page.user
{
	/// <summary>
	/// 添加招聘信息
	/// </summary>
	public partial class engageadd : UserBasePage
	{
		protected DRALEVIA.Model.UserInfo eu = new DRALEVIA.Model.UserInfo();
		protected UserRegInfo ur = new UserRegInfo();
		public string tephone = "";
		public string fax = "";

		protected override void OnLoad(EventArgs e)
		{
            base.OnLoad(e);
            pageinfo.OnLoadEvents = "inviteinfo();";

            
			pageinfo.PageTitle = "添加招聘信息";

			if(!(XYRequest.IsPost()))
			{
				GetUser(userinfo.userid);
			}
			else
			{
				Insert();
			}

		}
		/// <summary>
		/// Reads both records by the same user id, through the business UserInfo and UserReg
		/// classes.
		/// </summary>
		public void GetUser(long U_ID)
		{
			DRALEVIA.Business.UserInfo Use = new DRALEVIA.Business.UserInfo();
			this.eu = Use.GetItem(U_ID);

			UserReg ur1 = new UserReg();
			this.ur = ur1.GetItem(U_ID);

		}

	}
}
