/*
 * Lists a signed-in member's exhibition entries that are still running and have A_IsAudited 0,
 * twenty per page, and lets the member delete selected entries. The member is taken from the U_ID
 * cookie. A GET loads the member's details and the listing. A POST restores the member details,
 * may delete the checked entries and reload, and reloads again when the search button is posted,
 * applying the title filter. usershownotauditing also fills the per-status counts and the count of
 * expired entries.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DRALEVIA.Template;
using DRALEVIA.Core;
using DRALEVIA.Business;
using DRALEVIA.Model;
using System.Data;
using System.IO;

namespace DRALEVIA.Page.user
{
    public class shownotauditing : BasePage
    {
        public int summessage;
        public DataTable DTY;
        public int supplyinfocount;
        public int showlistdatedcount;
        public string AuditedCount = "";
        public string IsNotAuditedCount = "";
        public string IsAuditedCount = "";
        public string ui_name="";
        public string number = "";
        public string audt = "";
        public shownotauditing()
        {
            pageinfo.OnLoadEvents = "businessinfo();";
            // The title is the configured display name of the exhibition module followed by a list
            // suffix.
            pageinfo.PageTitle = moduleConfig.GetItem("exhibition").CName+"列表";
            if (Utils.GetCookie("U_ID").ToString() != "")
            {
                if (!XYRequest.IsPost())
                {
                    DRALEVIA.Business.UserInfo UI=new DRALEVIA.Business.UserInfo();
                    DRALEVIA.Model.UserInfo US=UI.GetItem(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    if(US!=null && US.UI_Name.ToString()=="")
                    {
                        ui_name="1";
                    }
                    SetUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    usershownotauditing(Convert.ToInt64(Utils.GetCookie("U_ID")));
                }
                else
                {
                    SetUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    // The show and submit_search fields are compared with their button captions,
                    // so the submitted caption decides the action. The two checks are independent,
                    // so both can run in one post.
                    if (XYRequest.GetFormString("show") == "删除")
                    {
                        string str = XYRequest.GetFormString("SD_ID");
                        // OwnedShowIds keeps only numeric IDs that belong to this member. An empty
                        // result skips the whole delete, and this branch then does not reload the
                        // listing.
                        str = OwnedShowIds(str, Convert.ToInt64(Utils.GetCookie("U_ID")));
                        if (str != "")
                        {
                            int I_ID = 0;
                            Attachment AT = new Attachment();
                            Server server = new Server();
                            ServerInfo serverInfo = new ServerInfo();
                            serverInfo = server.GetItem(new DRALEVIA.Business.Server().GetCurrentServerID());

                            // The attachments of the selected entries are fetched first, so their
                            // files can be deleted before the entries themselves.
                            DataTable dt = AT.GetDataTable(str, "i_ShowInfo");
                            if(dt.Rows.Count>0)
                            {
                                for(int i=0;i<dt.Rows.Count;i++)
                                {
                                    // The stored path without its first 13 characters is appended
                                    // to the server's disk root. A path shorter than 13 characters
                                    // makes Substring throw.
                                    string path = dt.Rows[i]["At_Path"].ToString().Substring(13);
                                    if (File.Exists(serverInfo.S_Path.ToString()+dt.Rows[i]["At_Path"].ToString().Substring(13)))
                                    {
                                        File.Delete(serverInfo.S_Path.ToString() + dt.Rows[i]["At_Path"].ToString().Substring(13));
                                    }
                                }
                            }
                            DRALEVIA.Business.Show Show = new DRALEVIA.Business.Show();
                            // Show.Delete takes the comma list, and a negative result means
                            // failure. Either outcome sets the message, the two-second refresh and
                            // MsgboxURL back to this list.
                            I_ID = Show.Delete(str);
                            if (I_ID >= 0)
                            {
                                pageinfo.PageError = 1;
                                pageinfo.MsgboxText = "<a href=\"" + config.WebURL + "user/shownotauditing." + config.Suffix + "\">删除成功，2秒钟自动跳转如果没有跳转请点此处！</a>";
                                pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "user/shownotauditing." + config.Suffix + "\"> ";
                                pageinfo.MsgboxURL = "" + config.WebURL + "user/shownotauditing." + config.Suffix + "";
                            }
                            else
                            {
                                pageinfo.PageError = 1;
                                pageinfo.MsgboxText = "<a href=\"" + config.WebURL + "user/shownotauditing." + config.Suffix + "\">删除失败，2秒钟自动跳转如果没有跳转请点此处！</a>";
                                pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "user/shownotauditing." + config.Suffix + "\"> ";
                                pageinfo.MsgboxURL = "" + config.WebURL + "user/shownotauditing." + config.Suffix + "";
                            }
                            // The listing and counts are rebuilt after the delete, so DTY is set
                            // on this post.
                            usershownotauditing(Convert.ToInt64(Utils.GetCookie("U_ID")));
                        }
                    }
                    if (XYRequest.GetFormString("submit_search") == "查询")
                    {
                        usershownotauditing(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    }
                }
            }
            else
            {
                pageinfo.PageError = 1;
                pageinfo.MsgboxText = "<a href=\"" + config.WebURL + "login." + config.Suffix + "\">您还没有登录！！</a>";
                pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"0; url="+config.WebURL+"login." + config.Suffix + "\"> ";
            }
        }
        public void usershownotauditing(long U_ID)
        {
                // These are three counts of unexpired entries by audit state: A_IsAudited 1 goes
                // to AuditedCount, null to IsAuditedCount, and 0 to IsNotAuditedCount.
                AuditedCount = DRALEVIA.Core.Function.GetRows(" XYV_ShowInfo ", "SHI_ID", " where SHI_InfoEndTime>'" + DateTime.Now + "' and A_IsAudited=1 and U_ID=" + Utils.GetCookie("U_ID")).ToString();
                IsAuditedCount = DRALEVIA.Core.Function.GetRows(" XYV_ShowInfo ", "SHI_ID", " where SHI_InfoEndTime>'" + DateTime.Now + "' and A_IsAudited is null and U_ID=" + Utils.GetCookie("U_ID")).ToString();
                IsNotAuditedCount = DRALEVIA.Core.Function.GetRows(" XYV_ShowInfo ", "SHI_ID", " where SHI_InfoEndTime>'" + DateTime.Now + "' and A_IsAudited=0 and U_ID=" + Utils.GetCookie("U_ID")).ToString();

            pageinfo.PageSize = 20;
            // The listing shows unexpired entries with A_IsAudited 0 for the given member.
            string whereSql = " where SHI_InfoEndTime>'" + DateTime.Now + "' and A_IsAudited=0 and U_ID=" + U_ID.ToString();
            if ("" != XYRequest.GetFormString("productname"))
            {
                // Single quotes in the search text are doubled, so the term stays inside its
                // quoted LIKE pattern.
                whereSql = whereSql + " and SHI_Title like '%" + XYRequest.GetFormString("productname").Replace("'", "''") + "%'";
            }
            // PageCount holds the number of matching rows, which FPage receives as its total.
            pageinfo.PageCount =Function.GetRows(" XYV_ShowInfo ", "SHI_ID", whereSql);
            pageinfo.PageIndex=DRALEVIA.Core.XYRequest.GetInt("PageIndex",1);
            FPage(pageinfo.PageIndex, "" + config.WebURL + "user/shownotauditing." + config.Suffix + "", pageinfo.PageCount, pageinfo.PageSize);
            DTY = Function.GetPages(pageinfo.PageSize, pageinfo.PageIndex, whereSql, " order by SHI_AddTime desc ", " XYV_ShowInfo ", "*", " SHI_ID ");
            // Counts the member's entries whose end time has passed, whatever their audit state.
            showlistdatedcount = Function.GetRows("XYV_ShowInfo", "SHI_ID", " where SHI_InfoEndTime<'" + DateTime.Now + "' and U_ID=" + Utils.GetCookie("U_ID"));
        }
        /// <summary>
        /// Reduces a comma list of IDs to those that parse as numbers and match one of this
        /// member's entries, with one query per ID. For example, "5, x,9" where only 5 belongs to
        /// the member gives "5". An empty or all-invalid list gives "", and duplicates are kept.
        /// </summary>
        private string OwnedShowIds(string ids, long uId)
        {
            string owned = "";
            foreach (string s in ids.Split(','))
            {
                long id;
                if (long.TryParse(s.Trim(), out id) && Function.GetRows(" XYV_ShowInfo ", "SHI_ID", " where SHI_ID=" + id + " and U_ID=" + uId) > 0)
                {
                    // A comma is added only between IDs, so the result never starts with one.
                    owned += (owned == "" ? "" : ",") + id;
                }
            }
            return owned;
        }
    }
}
