/*
 * Lists the messages the signed-in user has sent and deletes selected ones on a post. A GET only
 * fills the list. A post whose "message" field equals the delete caption passes the
 * comma-separated sd_id values through OwnMessageIds before Message.Deletes, then shows a message
 * box that refreshes back to the list and reloads it. Any other post just reloads the list.
 * sendmessagelsit sets the shared pageinfo paging fields and fills infolist.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DRALEVIA.Core;
using DRALEVIA.Business;
using DRALEVIA.Model;

namespace DRALEVIA.Page.person
{
    public class sendmessagelist : PersonBasePage
    {
        /// <summary>
        /// Current page of XYV_SendMessage rows, set by sendmessagelsit. It stays null when sd_id
        /// is empty or the delete result is negative, because neither path reloads the list.
        /// </summary>
        public DataTable infolist;
        public string ui_name = "";
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.OnLoadEvents = " ";
            pageinfo.PageTitle = "管理您发出的留言";
            if (XYRequest.IsPost() == false)
            {
                sendmessagelsit(userinfo.userid);
                return;
            }
            if (XYRequest.GetFormString("message") == "删除")
            {
                string sd_id = "";
                sd_id = XYRequest.GetFormString("sd_id");
                if ((sd_id.ToString() != ""))
                {
                    int i = 0;
                    string ownIds = OwnMessageIds(sd_id);
                    // When no submitted id belongs to the user, Deletes is not called and i stays
                    // 0, so the success branch below still runs.
                    if (ownIds != "")
                    {
                        i = (new DRALEVIA.Business.Message()).Deletes(ownIds);
                    }
                    if (i >= 0)
                    {
                        pageinfo.PageError = 1;
                        pageinfo.MsgboxText = "删除成功！\n 系统会在5秒后自动跳转到指定页面！";
                        // Appends to the existing Meta rather than replacing it, adding a refresh
                        // to the list page after 2 seconds.
                        pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "person/sendmessageList." + config.Suffix + "\"> ";
                        pageinfo.MsgboxURL = "" + config.WebURL + "person/sendmessageList." + config.Suffix + "";
                        sendmessagelsit(userinfo.userid);
                    }
                    else
                    {
                        pageinfo.MsgboxText = "删除失败！";
                        pageinfo.MsgboxURL = "" + config.WebURL + "person/sendmessageList." + config.Suffix + "";
                    }
                }
            }
            else
            {
                sendmessagelsit(userinfo.userid);
            }
        }

        /// <summary>
        /// Keeps only the numeric ids that the current user sent, joined by commas. For example,
        /// "5, x, 7" where only 7 belongs to the user gives "7". Duplicates that pass are kept
        /// twice, and an input with no owned ids gives "".
        /// </summary>
        private string OwnMessageIds(string ids)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (string part in ids.Split(','))
            {
                long mid;
                if (!long.TryParse(part.Trim(), out mid))
                {
                    continue;
                }
                // Counts rows in XYV_SendMessage for this user and message id. A count above zero
                // means the message is one this user sent.
                if (Convert.ToInt64(Function.GetRows(" XYV_SendMessage ", "M_ID", " where U_ID=" + userinfo.userid.ToString() + " and M_ID=" + mid.ToString() + "")) > 0)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(",");
                    }
                    sb.Append(mid.ToString());
                }
            }
            return sb.ToString();
        }

        public void sendmessagelsit(Int64 U_ID)
        {
            if (XYRequest.GetQueryString("PageIndex") != "")
            {
                // Convert.ToInt32 throws FormatException for a non-numeric PageIndex before the
                // GetInt call below is reached.
                pageinfo.PageIndex = Convert.ToInt32(XYRequest.GetQueryString("PageIndex"));
            }
            else
            {
                pageinfo.PageIndex = 1;
            }

            pageinfo.PageSize = 10;

            pageinfo.TotalRecord = Function.GetRows(" XYV_SendMessage ", "M_ID", " where U_ID=" + userinfo.userid.ToString() + "");
            // Replaces the PageIndex set above with XYRequest.GetInt, which defaults to 1.
            pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
            SetPagination(pageinfo.PageIndex, "" + config.WebURL + "person/sendmessageList." + config.Suffix + "", pageinfo.TotalRecord, pageinfo.PageSize);
            // Fetches page PageIndex of 10 rows for the current user, newest M_AddTime first,
            // keyed on M_ID.
            infolist = Function.GetPages(pageinfo.PageSize, pageinfo.PageIndex, " where U_ID=" + userinfo.userid.ToString() + "", " order by M_AddTime desc  ", " XYV_SendMessage ", "*", " M_ID ");
        }
    }
}
