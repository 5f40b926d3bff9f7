/*
 * Shows one job posting in the member area. On a first request with ei_id, Getengage loads that
 * posting into ei for the template. The other fields are left at their initial values in this
 * class.
 */
using System;

using DRALEVIA.Core;
using DRALEVIA.Plugin.Payment;
using DRALEVIA.Template;

namespace DRALEVIA.Page.user
{
	/// <summary>
	/// 详细招聘信息。
	/// </summary>
	public class engageinfo : UserBasePage
	{
		protected DRALEVIA.Model.Engageinfo ei = new DRALEVIA.Model.Engageinfo();
		protected DRALEVIA.Model.UserInfo  eu = new DRALEVIA.Model.UserInfo();
		protected DRALEVIA.Model.UserRegInfo ur = new DRALEVIA.Model.UserRegInfo();
		public string P_Name = "";
		public string C_Name = "";
		public string tephone = "";
		public string endtime = "";
		public string fax = "";  
		/// <summary>
		/// Static, so one value is shared by every instance and request of this page.
		/// </summary>
		public static int P_ID;

		#region  PageLoad 动作
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			pageinfo.PageTitle = "详细招聘信息";
			pageinfo.OnLoadEvents = "inviteinfo();";
			if(!DRALEVIA.Core.XYRequest.IsPost())
			{
				if(DRALEVIA.Core.XYRequest.GetQueryString("ei_id") != "")
				{
					// Convert.ToInt32 throws when ei_id is not integer text.
					Getengage(Convert.ToInt32(DRALEVIA.Core.XYRequest.GetQueryString("ei_id")));
				}
			}
		}
		#endregion

		public void Getengage(int EI_ID)
		{
			DRALEVIA.Business.Engageinfo e = new DRALEVIA.Business.Engageinfo();
			ei = e.GetItem((long)EI_ID);
		}
	}
}
