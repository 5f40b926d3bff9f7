/*
 * Base for member-center pages. After the front-end OnLoad sets userinfo, a guest is redirected to
 * the login page with the current URL in surl. OwnIds narrows an id list to ids owned by the
 * logged-in user.
 */
using System;
using System.Web;
using DRALEVIA.Business;

namespace DRALEVIA.Page
{
    /// <summary>
    /// 会员中心页面基类（UserBasePage、PersonBasePage）：未登录的访客转到登录页，登录后回到本页
    /// </summary>
    public class UserCenter : ForeBasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (userinfo == null)
                Response.Redirect(config.WebURL + "login." + config.Suffix + "?surl=" + HttpUtility.UrlEncode(Request.RawUrl));
        }

        /// <summary>
        /// 会员资料修改后重新读取 userinfo
        /// </summary>
        protected void UpdateSessionUserInfo()
        {
            // Call this after the member's data changes so userinfo reflects the new values.
            userinfo = CheckUser.UserInfo;
        }

        /// <summary>
        /// 逗号分隔的编号中属于本会员的（view 中 idColumn 为该编号、ownerColumn 为本会员的行），逗号分隔
        /// </summary>
        protected string OwnIds(string ids, string view, string idColumn, string ownerColumn = "U_ID")
        {
            string owned = "";
            foreach (string s in ids.Split(','))
            {
                long id;
                // Pieces that are not numbers are skipped. Each valid id costs one GetRows query
                // and is kept only when a row matches both the id and the owner, so "3, x,7" with
                // only 7 owned gives "7". userinfo is non-null here because OnLoad redirects
                // guests.
                if (long.TryParse(s.Trim(), out id) && DRALEVIA.Core.Function.GetRows(view, idColumn, " where " + idColumn + "=" + id + " and " + ownerColumn + "=" + userinfo.userid) > 0)
                    owned += (owned == "" ? "" : ",") + id;
            }
            return owned;
        }
    }
}
