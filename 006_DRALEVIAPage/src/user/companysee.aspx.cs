/*
 * Shows another user's details to the logged-in member, limited by a per-grade count of distinct
 * users that may be viewed. On a GET, check decides whether seeuid may be shown and records it
 * when it is new and quota remains. If it is allowed, Companyinfo loads that user into infos.
 * Otherwise a message page points back to user/companys.
 */
using System;
using DRALEVIA.Configuration;
using DRALEVIA.Core;
using DRALEVIA.Business;
using DRALEVIA.Label;
using DRALEVIA.Template;
using DRALEVIA.Model;
namespace DRALEVIA.Page.user
{
	public class companysee : UserBasePage
	{
	    protected DRALEVIA.Model.UserInfo infos = new DRALEVIA.Model.UserInfo();

		protected DRALEVIA.Business.UserData udataBLL = new DRALEVIA.Business.UserData();

		protected DRALEVIA.Model.UserData udata = new DRALEVIA.Model.UserData();

		protected DRALEVIA.Business.UserGradePopedom ugpBLL = new DRALEVIA.Business.UserGradePopedom();

		protected DRALEVIA.Model.UserGradePopedomInfo ugpinfo = new DRALEVIA.Model.UserGradePopedomInfo();

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			if(!XYRequest.IsPost())
			{
				// udata can be null when the member has no record yet, in which case check inserts
				// one.
				udata = udataBLL.GetItem(Convert.ToInt32(userinfo.userid));

				ugpinfo = ugpBLL.GetItem(Convert.ToInt32(userinfo.gradeid));
				long seeuid;
				if ((XYRequest.GetQueryString("seeuid") != "") && (ugpinfo != null) && long.TryParse(XYRequest.GetQueryString("seeuid"), out seeuid))
				{
					if (check(seeuid.ToString()))
					{
						Companyinfo(seeuid);
					}else{
						GotoMsgBoxPage("抱歉,您当前的会员等级查看联系信息的数量已用完！",5,config.WebURL+"user/companys."+config.Suffix);
					}
				}
			}
		}



		public void Companyinfo(long uid)
		{
			DRALEVIA.Business.UserInfo udinfoBLL = new DRALEVIA.Business.UserInfo();
			infos = udinfoBLL.GetItem(uid);

		}
		public bool check(string uid)
		{
			// A SeeContactsNum of 0 skips all counting and records nothing.
			if (ugpinfo.SeeContactsNum.Equals(0))
			{
				return true;
			}
			if(udata!=null)
			{
				// Ids are stored each followed by a comma. Example: "5,9," splits into three parts
				// for two ids, which is why ids.Length-1 is used below.
				string[] ids = udata.Companyids.Split(',');

				for (int i = 0; i < ids.Length; i++)
				{
					if(ids[i].Equals(uid))
					{
						return true;
					}
				}

				// Example: with SeeContactsNum 3 and two stored ids, 3 > 2, so the id is appended.
				if(ugpinfo.SeeContactsNum>(ids.Length-1))
				{
					DRALEVIA.Model.UserData ud = new DRALEVIA.Model.UserData();
					ud.Uid = Convert.ToInt32(userinfo.userid);
					ud.Companyids=ud.Companyids+udata.Companyids+uid+",";

                    int value = udataBLL.Update(ud);
                    if (value > 0) 
                    {
                        return true;
                    }
                    else 
                    {
                        return false;
                    }
				}else
				{
					return false;
				}
				
			}else
			{
				DRALEVIA.Model.UserData ud = new DRALEVIA.Model.UserData();
				ud.Uid = Convert.ToInt32(userinfo.userid);
				ud.Companyids=uid+",";
				int value = udataBLL.Insert(ud);
                if (value > 0)
                {
                    return true;
                }
                else 
                {
                    return false;
                }
			}
		}

	}
}
