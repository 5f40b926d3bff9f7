/*
 * Lists messages received by the signed-in user, ten per page, newest first, and deletes selected
 * ones on request. A GET, or any post other than a delete, rebuilds the list through messagelsit,
 * which turns form and query filters into an SQL where clause and a matching pagination URL. A
 * delete post first confirms through IsOwnMessages that every listed id belongs to the user, then
 * deletes the messages and sets a message and redirect. That branch does not rebuild the list, so
 * infolist stays null.
 */
using System;
using DRALEVIA.Business;
using DRALEVIA.Model;
using System.Data;
using DRALEVIA.Core;
namespace DRALEVIA.Page.user
{
    public class receivemessagelist : UserBasePage
    {
        public DataTable infolist = null;
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.OnLoadEvents = " messageinfo();";
            if (!XYRequest.IsPost())
            {
                pageinfo.PageTitle = "我收到的留言信息";
                messagelsit();
                return;
            }
            else
            {
                // Post actions are chosen by the literal values of the msg and message form
                // fields, and msg is tested first, so a post carrying both runs only the search.
                if (XYRequest.GetFormString("msg") == "查询")
                {
                    messagelsit();
                    return;
                }
                else if (XYRequest.GetFormString("message") == "删除")
                {
                    string sd_ids = "";
                    sd_ids = XYRequest.GetFormString("sd_id");
                    // An empty or unowned id list skips deletion silently: no message is set and
                    // the list is not rebuilt.
                    if (sd_ids.ToString() != "" && IsOwnMessages(sd_ids))
                    {
                        int ret = 0;
                        Message Messages = new Message();
                        ret = Messages.Deletes(sd_ids);
                        // Success sets PageError to 1 with a 2-second refresh, while failure sets
                        // only the message text and URL and leaves PageError unchanged.
                        if (ret >= 0)
                        {
                            pageinfo.PageError = 1;
                            pageinfo.MsgboxText = "删除成功！\n 系统会在5秒后自动跳转到指定页面！";
                            pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "user/receivemessageList." + config.Suffix + "\"> ";
                            pageinfo.MsgboxURL = "" + config.WebURL + "user/receivemessageList." + config.Suffix + "";
                        }
                        else
                        {
                            pageinfo.MsgboxText = "删除失败！";
                            pageinfo.MsgboxURL = "" + config.WebURL + "user/receivemessageList." + config.Suffix + "";
                        }
                    }
                }
                else
                {
                    messagelsit();
                }
            }
        }
        /// <summary>
        /// Returns true only when ids is a comma-separated list of digits and the user's received
        /// messages among them number exactly as many as the distinct ids. For "8,8,12" the set
        /// holds 8 and 12, so exactly two matching rows are needed. An id beyond long's range fails
        /// TryParse and rejects the list.
        /// </summary>
        private bool IsOwnMessages(string ids)
        {
            if (!System.Text.RegularExpressions.Regex.IsMatch(ids, @"^\d+(,\d+)*$"))
            {
                return false;
            }
            System.Collections.Generic.HashSet<long> set = new System.Collections.Generic.HashSet<long>();
            foreach (string id in ids.Split(','))
            {
                long value;
                if (!long.TryParse(id, out value))
                {
                    return false;
                }
                set.Add(value);
            }
            // Ownership is keyed on UR_ID with CheckUser.UserInfo's user id, the same filter that
            // messagelsit applies.
            string where = " where  UR_ID=" + CheckUser.UserInfo.userid.ToString() + " and M_ID in (" + ids + ")";
            return Function.GetRows(" XYV_RecverManage ", "M_ID", where) == set.Count;
        }
        /// <summary>
        /// Builds where and url together, so each filter adds both a condition and a query
        /// parameter, joined with '?' first and '&amp;' after that. For a post with nokan=0 and
        /// datemes=3 the url becomes receivemessagelist.&lt;suffix&gt;?nosee=0&amp;datemes=3, so
        /// later pages, requested by query string, reapply the filters through the nosee and
        /// datemes branches.
        /// </summary>
        public void messagelsit()
        {
            string url = config.WebURL + "user/receivemessagelist." + config.Suffix;
            
            // This index is replaced later by GetInt("PageIndex", 1), just before pagination.
            if (XYRequest.GetQueryString("PageIndex") != "")
            {
                pageinfo.PageIndex = Convert.ToInt32(XYRequest.GetQueryString("pageindex"));
            }
            else
            {
                pageinfo.PageIndex = 1;
            }
            string where = " where  UR_ID=" + CheckUser.UserInfo.userid.ToString() + ""; //where=nokan=1&datemes=3&infoid=1&nosee=0
            //nokan=已查看，datemes=时间，infoid树，nosee=未查看
            if (XYRequest.GetFormString("nokan") != "")
            {
                where = where + " and M_HasReply=" + Convert.ToInt32(XYRequest.GetFormString("nokan")) + "";
                if (url.IndexOf('?') == -1)
                {
                    url = url + "?nosee=" + XYRequest.GetFormString("nokan") + "";
                }
                else
                {
                    url = url + "&nosee=" + XYRequest.GetFormString("nokan") + "";
                }
            }
            // datemes counts months: 3 keeps rows whose M_AddTime lies between three months before
            // now and now, with both times written in DateTime's default ToString format.
            if (XYRequest.GetFormString("datemes") != "")
            {
                where = where + " and M_AddTime  between  '" + DateTime.Now.AddMonths(-System.Convert.ToInt32(XYRequest.GetFormString("datemes"))) + "' and  '" + System.DateTime.Now + "'";
                if (url.IndexOf('?') == -1)
                {
                    url = url + "?datemes=" + XYRequest.GetFormString("datemes") + "";
                }
                else
                {
                    url = url + "&datemes=" + XYRequest.GetFormString("datemes") + "";

                }
            }
            // When both the form and the query carry datemes, both range conditions are appended
            // and the parameter appears twice in the url.
            if (XYRequest.GetQueryString("datemes") != "")
            {
                where = where + " and M_AddTime  between  '" + DateTime.Now.AddMonths(-System.Convert.ToInt32(XYRequest.GetQueryString("datemes"))) + "' and  '" + System.DateTime.Now + "'";
                if (url.IndexOf('?') == -1)
                {
                    url = url + "?datemes=" + XYRequest.GetQueryString("datemes") + "";
                }
                else
                {
                    url = url + "&datemes=" + XYRequest.GetQueryString("datemes") + "";

                }
            }
            // type, infoid and nosee come only from the query string. Each is converted with
            // Convert.ToInt32, which throws on non-numeric input, while the raw text goes into the
            // url.
            if (XYRequest.GetQueryString("type") != "")
            {
                where = where + " and M_SenderType=" + Convert.ToInt32(XYRequest.GetQueryString("type")) + "";
                if (url.IndexOf('?') == -1)
                {
                    url = url + "?type=" + XYRequest.GetQueryString("type") + "";
                }
                else
                {
                    url = url + "&type=" + XYRequest.GetQueryString("type") + "";
                }
            }
            if (XYRequest.GetQueryString("infoid") != "")
            {
                where = where + " and InfoID=" + Convert.ToInt32(XYRequest.GetQueryString("infoid")) + "";
                if (url.IndexOf('?') == -1)
                {
                    url = url + "?infoid=" + XYRequest.GetQueryString("infoid") + "";
                }
                else
                {
                    url = url + "&infoid=" + XYRequest.GetQueryString("infoid") + "";
                }
            }
            if (XYRequest.GetQueryString("nosee") != "")
            {
                where = where + " and M_HasReply=" + Convert.ToInt32(XYRequest.GetQueryString("nosee")) + "";
                if (url.IndexOf('?') == -1)
                {
                    url = url + "?nosee=" + XYRequest.GetQueryString("nosee") + "";
                }
                else
                {
                    url = url + "&nosee=" + XYRequest.GetQueryString("nosee") + "";
                }
            }
            pageinfo.PageSize = 10;
            // Rows are counted with the final where clause, so the pagination total matches the
            // filtered list.
            pageinfo.TotalRecord = Function.GetRows(" XYV_RecverManage ", "M_ID", where);
            pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
            SetPagination(pageinfo.PageIndex, url, pageinfo.TotalRecord, pageinfo.PageSize);
            infolist = Function.GetPages(pageinfo.PageSize, pageinfo.PageIndex, where, " order by M_AddTime  desc ", " XYV_RecverManage ", "M_ID, Title,M_AddTime,M_HasReply,type,UR_ID,M_Title,U_ID,M_UserName,M_CompanyName,type", " M_ID ");

        }

    }
}
