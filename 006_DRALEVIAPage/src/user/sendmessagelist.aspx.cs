/*
 * Lists the messages the signed-in user has sent, read from XYV_SendMessage, ten per page with the
 * newest first. A delete post removes the selected messages only when every posted M_ID belongs to
 * the user, then shows a confirmation with a two-second refresh and reloads the list. Other posts
 * and all GETs only reload the list through sendmessagelsit.
 */
namespace DRALEVIA.Page.user
{
    using System;
    using System.Data;
    using System.Web;
    using DRALEVIA.Template;
    using DRALEVIA.Core;


    public class sendmessagelist : UserBasePage
    {
        public System.Data.DataTable infolist;
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.OnLoadEvents = " messageinfo();";
            if (!XYRequest.IsPost())
            {
                pageinfo.PageTitle = "管理您发出的留言";
                sendmessagelsit(userinfo.userid);
            }
            else
            {
                if (XYRequest.GetFormString("message") == "删除")
                {
                    // The posted ids are normalized by ToIdList, and one unparsable piece leaves
                    // the list empty so nothing is deleted.
                    string ids = ToIdList(XYRequest.GetFormString("sd_id"));
                    // The user's matching rows must equal the number of ids posted, so a foreign
                    // id or a duplicate such as "5,5" (1 row for 2 entries) skips the delete.
                    if (ids.ToString() != "" && Function.GetRows(" XYV_SendMessage ", "M_ID", " where U_ID=" + userinfo.userid.ToString() + " and M_ID in (" + ids + ")") == ids.Split(',').Length)
                    {
                        Business.Message bll = new DRALEVIA.Business.Message();
                        int flag = bll.Deletes(ids);
                        // Any non-negative return from Deletes, zero included, counts as success.
                        if (flag >= 0)
                        {
                            pageinfo.PageError = 1;
                            pageinfo.MsgboxText = "删除成功！\n 系统会在5秒后自动跳转到指定页面！";
                            // The refresh and MsgboxURL both point back to this list.
                            pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "user/sendmessageList." + config.Suffix + "\"> ";
                            pageinfo.MsgboxURL = "" + config.WebURL + "user/sendmessageList." + config.Suffix + "";
                            sendmessagelsit(userinfo.userid);
                        }
                        else
                        {
                            pageinfo.MsgboxText = "删除失败！";
                            pageinfo.MsgboxURL = "" + config.WebURL + "user/sendmessageList." + config.Suffix + "";
                        }
                    }
                }
                else
                {
                    sendmessagelsit(userinfo.userid);
                }
            }
        }

        public void sendmessagelsit(long U_ID)
        {
            if (XYRequest.GetQueryString("PageIndex") != "")
            {
                pageinfo.PageIndex = Convert.ToInt32(XYRequest.GetQueryString("PageIndex"));
            }
            else
            {
                pageinfo.PageIndex = 1;
            }
            pageinfo.PageSize = 10;
            // The total uses the same user filter as the page fetch below, so the pager matches
            // the rows.
            pageinfo.TotalRecord = Function.GetRows(" XYV_SendMessage ", "M_ID", " where U_ID=" + userinfo.userid.ToString());

            pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
            SetPagination(pageinfo.PageIndex, "" + config.WebURL + "user/sendmessageList." + config.Suffix + "", pageinfo.TotalRecord, pageinfo.PageSize);
            // Only the columns the template shows are fetched, ordered by M_AddTime descending.
            infolist = Function.GetPages(pageinfo.PageSize,//每页显示记录数
                                pageinfo.PageIndex,//当前第几页
                                " where U_ID=" + userinfo.userid.ToString(), //条件
                                " order by M_AddTime desc  ", //需要排序的字段
                                " XYV_SendMessage ",//表名/视图名
                                "M_ID,M_Content,M_AddTime ,type,UI_LinkMan,UI_Name,M_HasReply,M_Title,U_ID,M_Restore",//返回指定字段
                                " M_ID ");//主键
        }

        /// <summary>
        /// Each comma-separated piece is trimmed and parsed as a long. " 8,09" becomes "8,9", while
        /// "8,,9" returns "".
        /// </summary>
        private static string ToIdList(string ids)
        {
            if (string.IsNullOrEmpty(ids))
            {
                return "";
            }
            string[] parts = ids.Split(',');
            for (int i = 0; i < parts.Length; i++)
            {
                long id;
                if (!long.TryParse(parts[i].Trim(), out id))
                {
                    return "";
                }
                parts[i] = id.ToString();
            }
            return string.Join(",", parts);
        }
    }
}
