/*
 * Logs the visitor out as the page is built. It deletes six identity cookies, picks a return
 * address from the surl query value and schedules a five-second meta refresh to it. When the DZ
 * plugin is enabled, it also adds a script tag that loads the forum's logout address with a key
 * from that plugin.
 */
using System;
using System.Web;
using DRALEVIA.Core;
using DRALEVIA.Template;
using DRALEVIA.Configuration;
using DRALEVIA.Model;
using DRALEVIA.Business;
using DRALEVIA.Plugin.DZ;

namespace DRALEVIA.Page
{
	public class Logout : BasePage
	{
        public Logout()
        {

            String surl = XYRequest.GetQueryString("surl");
            Utils.ClearCookie("U_Name");
            Utils.ClearCookie("U_ID");
            Utils.ClearCookie("UserId");
            Utils.ClearCookie("UserType");
            Utils.ClearCookie("sex");
            Utils.ClearCookie("CompanyName");
            // A return address is kept only if it is a site-relative path with exactly one leading
            // slash, or if it begins with config.WebURL in any letter case; "//host" is refused
            // because it points at another host. For example "/user/index" passes, while
            // "//example.org" leaves BackURL empty and the refresh goes to WebURL.
            if ((surl.StartsWith("/") && !surl.StartsWith("//")) || surl.StartsWith(config.WebURL, StringComparison.OrdinalIgnoreCase))
            {
                pageinfo.BackURL = surl;
            }
            else
            {
                pageinfo.BackURL = "";
            }
            pageinfo.Message = "已成功登出.5秒后将自动返回！";
            pageinfo.OnLoadEvents = "";
            String surlback = config.WebURL;
            if (pageinfo.BackURL != "")
            {
                surlback = pageinfo.BackURL;
            }
            // The address is attribute-encoded so that a quote in it cannot close the content
            // attribute.
            pageinfo.Meta += "<meta http-equiv=refresh content=\"5; url=" + HttpUtility.HtmlAttributeEncode(surlback) + "\">";
            String DZLoginUrl = "";
            String DTKEY = "";
            if (DRALEVIA.Plugin.DZ.Config.Instance.IsEnabled)
            {
                DTKEY = DRALEVIA.Plugin.DZ.Command.LoginOut();
                DZLoginUrl = DRALEVIA.Plugin.DZ.Config.Instance.BBSURL + "/logout.aspx?userKey=" + DTKEY;
                pageinfo.Meta += "<script language='javascript' src='" + DZLoginUrl + "'></script>";
            }
        }
    }
}
