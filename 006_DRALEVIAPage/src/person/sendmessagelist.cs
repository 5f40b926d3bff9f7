/*
 * Lists the messages the signed-in member has sent, ten per page and newest first, and deletes a
 * posted selection of them. A plain request, or any post other than the delete button, just
 * rebuilds the list through sendmessagelsit. A delete post first checks that every posted id is a
 * number and belongs to this member, then deletes the messages, shows a result box and reloads the
 * list.
 */
using System;
using System.Data;
using DRALEVIA.Page;
using DRALEVIA.Core;
using DRALEVIA.Template;
using DRALEVIA.Business;
using DRALEVIA.Model;

namespace DRALEVIA.Page.person
{
    public class sendmessagelist : PersonBasePage
    {
        #region 成员
        public string ui_name = "";
        public DataTable infolist;
        #endregion

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.OnLoadEvents = " ";
            pageinfo.PageTitle = "管理您发出的留言";
            
            if (!(XYRequest.IsPost()))
            {
                sendmessagelsit(userinfo.userid);
            }
            else
            {
                if (XYRequest.GetFormString("message") == "删除")
                {
                    string M_ID = "";
                    M_ID = XYRequest.GetFormString("sd_id");
                    // Every piece must parse as a long. An empty sd_id splits into one empty
                    // piece, which fails the parse and clears M_ID, so nothing is deleted.
                    string[] ids = M_ID.Split(',');
                    long tmpId;
                    foreach (string id in ids)
                    {
                        if (!long.TryParse(id.Trim(), out tmpId))
                        {
                            M_ID = "";
                            break;
                        }
                    }
                    // The number of this member's matching rows must equal the number of pieces.
                    // For "5,7" with both owned the count is 2 and the check passes; if 7 belongs
                    // to someone else the count is 1 and the whole list is dropped; "5,5" also
                    // counts 1 against 2 and is dropped.
                    if (M_ID != "" && Function.GetRows(" XYV_SendMessage ", "M_ID", " where U_ID=" + userinfo.userid.ToString() + " and M_ID in (" + M_ID + ")") != ids.Length)
                        M_ID = "";
                    // When the ids are rejected, nothing is deleted and the list is not rebuilt,
                    // so infolist stays null for that response.
                    if (M_ID.ToString() != "")
                    {
                        int result = 0;
                        result = new Message().Deletes(M_ID);
                        if (result >= 0)
                        {
                            pageinfo.PageError = 1;
                            pageinfo.MsgboxText = "删除成功！\n 系统会在5秒后自动跳转到指定页面！";
                            // Adds a meta refresh that returns to the list after two seconds,
                            // alongside the message box link.
                            pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "person/sendmessageList." + config.Suffix + "\"> ";

                            pageinfo.MsgboxURL = "" + config.WebURL + "person/sendmessageList." + config.Suffix + "";
                            // Reloads the list so the page shows the result of the deletion.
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
        }

        /// <summary>
        /// 会员发出信息的管理
        /// </summary>
        /// <param name="U_ID">会员id</param>
        public void sendmessagelsit(long U_ID)
        {
            if (XYRequest.GetQueryString("PageIndex") != "")
                pageinfo.PageIndex = Convert.ToInt32(XYRequest.GetQueryString("PageIndex"));
            else
                pageinfo.PageIndex = 1;
            // 显示每页的信息数
            pageinfo.PageSize = 10;
            // 得到总信息数
            pageinfo.TotalRecord = Function.GetRows(" XYV_SendMessage ", "M_ID", " where U_ID=" + userinfo.userid.ToString());
            // 得到当前页码
            pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
            // 生成分页
            SetPagination(pageinfo.PageIndex, "" + config.WebURL + "person/sendmessageList." + config.Suffix + "", pageinfo.TotalRecord, pageinfo.PageSize);
            // 得到信息列表数据
            infolist = Function.GetPages(pageinfo.PageSize, pageinfo.PageIndex, " where U_ID=" + userinfo.userid.ToString(), " order by M_AddTime desc  ", " XYV_SendMessage ", "*", " M_ID ");            
        } 
    }
}
