/*
 * Shows another company's user record to the signed-in user, limited by a per-grade quota of
 * contacts viewed. On a GET with a positive seeuid, it loads the viewer's list of viewed ids and
 * their grade permissions. check then decides whether the view is allowed, recording new ids as it
 * goes. Allowed views load the record into info. Refused views go to a message box that returns to
 * the companies list.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DRALEVIA.Core;
using DRALEVIA.Business;
using DRALEVIA.Model;
namespace DRALEVIA.Page.user
{
    public class companysee : UserBasePage
    {
        protected DRALEVIA.Model.UserInfo info = new DRALEVIA.Model.UserInfo();
        protected DRALEVIA.Business.UserData udataBLL = new DRALEVIA.Business.UserData();
        protected DRALEVIA.Model.UserData udata = new DRALEVIA.Model.UserData();
        protected DRALEVIA.Business.UserGradePopedom ugpBLL = new DRALEVIA.Business.UserGradePopedom();
        protected DRALEVIA.Model.UserGradePopedomInfo ugpinfo = new DRALEVIA.Model.UserGradePopedomInfo();
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (Core.XYRequest.IsPost() == false)
            {
                // udata is null when the user has no record yet, and check then inserts one.
                udata = udataBLL.GetItem((long)Convert.ToInt32(userinfo.userid));
                ugpinfo = ugpBLL.GetItem(userinfo.gradeid);
                if (XYRequest.GetQueryInt64("seeuid") > 0 && ugpinfo != null)
                {
                    if (check(XYRequest.GetQueryInt64("seeuid").ToString()))
                    {
                        Companyinfo(Convert.ToInt64(XYRequest.GetQueryString("seeuid")));
                    }
                    else
                    {
                        GotoMsgBoxPage("抱歉,您当前的会员等级查看联系信息的数量已用完！", 5, config.WebURL + "user/companys." + config.Suffix);
                    }
                }
            }
        }
        public void Companyinfo(long uid)
        {
            DRALEVIA.Business.UserInfo u = new DRALEVIA.Business.UserInfo();
            info = u.GetItem(uid);
        }
        public bool check(string uid)
        {
            // A SeeContactsNum of zero means no limit, so the view is allowed without recording
            // the id.
            if (ugpinfo.SeeContactsNum.Equals(0)==true)
            {

                    return true;
            }
            if (udata != null)
            {
                // Companyids is a comma-terminated list such as "12,34,". Split therefore yields
                // one trailing empty entry, so uids.Length-1 is the number of ids already seen. An
                // id already in the list is allowed again without using quota.
                string[] uids = udata.Companyids.Split(',');
                for (int i = 0; i < uids.Length; i++)
                {
                    if (uids[i].Equals(uid))
                    {
                        return true;
                    }
                }
                // With a quota of 3 and "12,34," stored (2 ids), 3 > 2 lets a third id in. With
                // three ids stored, 3 > 3 fails and the view is refused.
                if (ugpinfo.SeeContactsNum > uids.Length-1)
                {
                    DRALEVIA.Model.UserData ud = new DRALEVIA.Model.UserData();
                    ud.Uid = (long)Convert.ToInt32(userinfo.userid);
                    // Appends the new id and a trailing comma to the stored list, keeping the
                    // comma-terminated format.
                    ud.Companyids += udata.Companyids + uid + ",";
                    int r = udataBLL.Update(ud);
                    if (r > 0)
                    {
                        return true;
                    }
                    else 
                    {
                        return false;
                    }
                }
                else {
                    return false;
                }
            }
            else 
            {
                // On a first view with no record, creates the record holding just this id, without
                // checking the quota.
                DRALEVIA.Model.UserData user = new DRALEVIA.Model.UserData();
                user.Uid = (long)Convert.ToInt32(userinfo.userid);
                user.Companyids = uid+",";
                int j = udataBLL.Insert(user);
                if (j > 0)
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
