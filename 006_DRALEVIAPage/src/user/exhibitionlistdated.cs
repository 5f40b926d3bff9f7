/*
 * Shows a signed-in member the exhibition entries whose end time has passed, twenty per page, and
 * handles bulk actions posted from that list. The constructor first needs a non-empty U_ID cookie.
 * On a GET it loads the list. On a POST it acts on the pressed button's value: delete removes
 * attachment files and rows for the selected entries the member owns, resend moves their end time
 * forward, and search reloads the list with a title filter. userexhibitionlistdated fills the
 * public fields and pageinfo values that the template reads.
 */
using System;
using System.Web;
using System.Data;
using DRALEVIA.Core;
using DRALEVIA.Business;
using DRALEVIA.Model;
using DRALEVIA.Plugin.DZ;
using DRALEVIA.Template;
namespace DRALEVIA.Page.user
{
    public class exhibitionlistdated : BasePage
    {
        /// <summary>
        /// Holds the current page of expired rows, newest SHI_AddTime first; it is set only by
        /// userexhibitionlistdated.
        /// </summary>
        public DataTable DT;
        public int summessage;
        /// <summary>
        /// Counts all of the member's expired entries with the same filter as PageCount but without
        /// the title search.
        /// </summary>
        public int exhibitionlistdateddatedcount;
        public string AuditedCount = "";
        /// <summary>
        /// Holds the count of still-current entries with A_IsAudited = 0.
        /// </summary>
        public string IsNotAuditedCount = "";
        /// <summary>
        /// Holds the count of still-current entries whose A_IsAudited is null.
        /// </summary>
        public string IsAuditedCount = "";
        /// <summary>
        /// Set to "1" on a GET when the member's UI_Name is empty.
        /// </summary>
        public string ui_name = "";
        public string number = "";
        public string audt = "";


        public exhibitionlistdated()
        {
            pageinfo.OnLoadEvents = "businessinfo();";
            pageinfo.PageTitle = moduleConfig.GetItem("exhibition").CName + "列表";
            // Any non-empty U_ID cookie counts as signed in, and its value is converted to a long
            // at each use.
            if (Utils.GetCookie("U_ID").ToString() != "")
            {

                if (!XYRequest.IsPost())
                {
                    DRALEVIA.Business.UserInfo UIM1 = new DRALEVIA.Business.UserInfo();
                    DRALEVIA.Model.UserInfo userM1 = UIM1.GetItem(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    if (userM1 != null)
                    {
                        if (userM1.UI_Name.ToString() == "")
                        {
                            ui_name = "1";
                        }
                    }
                    SetUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    userexhibitionlistdated(Convert.ToInt64(Utils.GetCookie("U_ID")));
                }
                else
                {
                    // A post that matches none of the button values below never calls
                    // userexhibitionlistdated, so DT stays unset.
                    SetUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    if (XYRequest.GetFormString("show") == "删除")
                    {
                        String Id = XYRequest.GetFormString("SD_ID");
                        string ownedIds = "";
                        // Each comma-separated part is kept only if it parses as a long and a row
                        // with that SHI_ID belongs to this U_ID. For example, "5, x,7" where only
                        // 5 is owned becomes "5", so the later calls receive only numbers joined
                        // by commas.
                        foreach (string part in Id.Split(','))
                        {
                            long sid;
                            if (Int64.TryParse(part.Trim(), out sid) && Function.GetRows(" XYV_ShowInfo ", "SHI_ID", " where SHI_ID=" + sid.ToString() + " and U_ID=" + Convert.ToInt64(Utils.GetCookie("U_ID")).ToString()) > 0)
                            {
                                ownedIds += (ownedIds == "" ? "" : ",") + sid.ToString();
                            }
                        }
                        Id = ownedIds;
                        // If filtering leaves nothing, no files or rows are deleted, no message is
                        // set and the list is not reloaded.
                        if (Id != "")
                        {
                            int lngRes = 0;
                            Attachment AM = new Attachment();
                            Server SM = new Server();
                            ServerInfo SIM = new ServerInfo();
                            // The current server's record supplies S_Path, the disk folder that
                            // attachment paths are joined to.
                            SIM = SM.GetItem(new DRALEVIA.Business.Server().GetCurrentServerID());
                            DataTable DTI = AM.GetDataTable(Id, "i_ShowInfo");
                            if (DTI.Rows.Count > 0)
                            {
                                for (int i = 0; i < DTI.Rows.Count; i++)
                                {
                                    // The first 13 characters of At_Path are dropped and the
                                    // remainder is appended to S_Path. Substring(13) requires each
                                    // At_Path to be at least 13 characters long.
                                    String Path = DTI.Rows[i]["At_Path"].ToString().Substring(13);
                                    if (System.IO.File.Exists(SIM.S_Path.ToString() + DTI.Rows[i]["At_Path"].ToString().Substring(13)))
                                    {
                                        System.IO.File.Delete(SIM.S_Path.ToString() + DTI.Rows[i]["At_Path"].ToString().Substring(13));
                                    }
                                }
                            }

                            Show M = new Show();
                            lngRes = M.Delete(Id);
                            // Any result of zero or more counts as success. Either way the page
                            // shows a message and refreshes to itself after two seconds.
                            if (lngRes >= 0)
                            {
                                pageinfo.PageError = 1;
                                pageinfo.MsgboxText = "<a href=\"" + config.WebURL + "user/exhibitionlistdated." + config.Suffix + "\">删除成功，2秒钟自动跳转如果没有跳转请点此处！</a>";
                                pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "user/exhibitionlistdated." + config.Suffix + "\"> ";
                                pageinfo.MsgboxURL = "" + config.WebURL + "user/exhibitionlistdated." + config.Suffix + "";
                            }
                            else
                            {
                                pageinfo.PageError = 1;
                                pageinfo.MsgboxText = "<a href=\"" + config.WebURL + "user/exhibitionlistdated." + config.Suffix + "\">删除失败，2秒钟自动跳转如果没有跳转请点此处！</a>";
                                pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "user/exhibitionlistdated." + config.Suffix + "\"> ";
                                pageinfo.MsgboxURL = "" + config.WebURL + "user/exhibitionlistdated." + config.Suffix + "";
                            }
                            userexhibitionlistdated(Convert.ToInt64(Utils.GetCookie("U_ID")));
                        }
                    }
                    #region 重发
                    else if (XYRequest.GetFormString("setadd") == "重发")
                    {
                        String Id = XYRequest.GetFormString("SD_ID");
                        if (Id != "")
                        {
                            // Here each part goes straight to Convert.ToInt64, so a part that is
                            // not a number throws instead of being skipped.
                            string[] ID = Id.Split(',');
                            for (int i = 0; i < ID.Length; i++)
                            {
                                Int64 showId = Convert.ToInt64(ID[i].ToString());
                                // Entries that do not belong to the signed-in member are skipped.
                                if (Function.GetRows(" XYV_ShowInfo ", "SHI_ID", " where SHI_ID=" + showId.ToString() + " and U_ID=" + Convert.ToInt64(Utils.GetCookie("U_ID")).ToString()) == 0)
                                {
                                    continue;
                                }
                                string where1 = " where SHI_ID=" + showId.ToString();
                                int lngRes = 0;
                                Show SM = new Show();
                                ShowInfo SIM = new ShowInfo();
                                SIM = SM.GetItem(showId);
                                // SHI_EndDate is a day count. When it is zero, only the end time
                                // moves, to now plus the site-wide BusinessSetTime days; when both
                                // are zero, nothing is updated. Otherwise the add time is reset
                                // and the end time becomes now plus SHI_EndDate days, so 30 gives
                                // an end 30 days from now.
                                if (SIM.SHI_EndDate == 0)
                                {
                                    if (DRALEVIA.Configuration.WebInfo.Instance.BusinessSetTime != 0)
                                    {
                                        lngRes = Function.UpdateSD_refurbish("i_ShowInfo", where1, "SHI_InfoEndTime='" + DateTime.Now.AddDays(DRALEVIA.Configuration.WebInfo.Instance.BusinessSetTime) + "'");
                                    }
                                }
                                else
                                {
                                    lngRes = Function.UpdateSD_refurbish("i_ShowInfo", where1, "SHI_AddTime='" + Utils.GetDateTime() + "', SHI_InfoEndTime='" + DateTime.Now.AddDays(SIM.SHI_EndDate) + "'");
                                }
                                // The message is rewritten for each ID, so the last ID processed
                                // decides what is shown. lngRes stays 0 when no update ran, which
                                // still reports success.
                                if (lngRes >= 0)
                                {
                                    pageinfo.PageError = 1;
                                    pageinfo.MsgboxText = "<a href=\"" + config.WebURL + "user/exhibitionlistdated." + config.Suffix + "\">您选择的信息已被重发！，2秒钟自动跳转如果没有跳转请点此处！</a>";
                                    pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "user/exhibitionlistdated." + config.Suffix + "\"> ";
                                    pageinfo.MsgboxURL = "" + config.WebURL + "user/exhibitionlistdated." + config.Suffix + "";
                                }
                                else
                                {
                                    pageinfo.PageError = 1;
                                    pageinfo.MsgboxText = "<a href=\"" + config.WebURL + "user/exhibitionlistdated." + config.Suffix + "\">您选择的信息重发失败！，2秒钟自动跳转如果没有跳转请点此处！</a>";
                                    pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "user/exhibitionlistdated." + config.Suffix + "\"> ";
                                    pageinfo.MsgboxURL = "" + config.WebURL + "user/exhibitionlistdated." + config.Suffix + "";
                                }
                            }
                        }
                        // The list is reloaded even when no IDs were posted.
                        userexhibitionlistdated(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    }
                    #endregion
                    if (XYRequest.GetFormString("submit_search") == "查询")
                    {
                        userexhibitionlistdated(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    }
                }
            }
            else
            {
                // Visitors without the cookie get a link and an immediate redirect to the login
                // page.
                pageinfo.PageError = 1;
                pageinfo.MsgboxText = "<a href=\"" + config.WebURL + "login." + config.Suffix + "\">您还没有登录！！</a>";
                pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"0; url=" + config.WebURL + "login." + config.Suffix + "\"> ";
            }
        }
        /// <summary>
        /// 过期展会列表
        /// </summary>
        public void userexhibitionlistdated(Int64 U_ID)
        {
            // These three counts cover entries whose end time is still in the future, split by
            // A_IsAudited values 1, null and 0.
            AuditedCount = Function.GetRows(" XYV_ShowInfo ", "SHI_ID", " where  SHI_InfoEndTime>'" + System.DateTime.Now + "' and A_IsAudited=1 and U_ID=" + U_ID.ToString()).ToString();//审核的条数
            IsAuditedCount = Function.GetRows(" XYV_ShowInfo ", "SHI_ID", " where SHI_InfoEndTime>'" + System.DateTime.Now + "' and A_IsAudited is null and U_ID=" + U_ID.ToString()).ToString();//未审核的条数
            IsNotAuditedCount = Function.GetRows(" XYV_ShowInfo ", "SHI_ID", " where SHI_InfoEndTime>'" + System.DateTime.Now + "' and A_IsAudited=0 and U_ID=" + U_ID.ToString()).ToString(); //被退回的信息条数

            pageinfo.PageSize = 20;
            // An entry counts as expired when SHI_InfoEndTime is earlier than now. The title
            // search doubles single quotes so the text stays inside the LIKE literal.
            String strWhere = " where SHI_InfoEndTime<'" + System.DateTime.Now + "' and U_ID=" + U_ID.ToString() + "";
            if ("" != XYRequest.GetFormString("productname"))
            {
                strWhere += " and SHI_Title like '%" + XYRequest.GetFormString("productname").Replace("'", "''") + "%'";
            }
            // PageCount receives the number of matching rows rather than a page count, and FPage
            // builds the pager from it together with PageSize.
            pageinfo.PageCount = Function.GetRows(" XYV_ShowInfo ", "SHI_ID", strWhere);
            // The PageIndex request value picks the page and defaults to 1.
            pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
            FPage(pageinfo.PageIndex, "" + config.WebURL + "user/exhibitionlistdated." + config.Suffix + "", pageinfo.PageCount, pageinfo.PageSize);
            DT = Function.GetPages(pageinfo.PageSize, pageinfo.PageIndex, strWhere, " order by SHI_AddTime desc ", " XYV_ShowInfo ", "*", " SHI_ID ");
            exhibitionlistdateddatedcount = Function.GetRows("XYV_ShowInfo", "SHI_ID", "where SHI_InfoEndTime<'" + System.DateTime.Now + "' and U_ID=" + U_ID.ToString() + "");
        }
    }
}
