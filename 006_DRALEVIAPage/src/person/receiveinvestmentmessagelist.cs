/*
 * Lists the system messages the signed-in user has received, ten per page and newest first, and
 * deletes the ones they pick. A GET sets the title and loads the list through messagelsit. A POST
 * whose message field reads 删除 deletes the chosen ids, and any other POST just reloads the list.
 * messagelsit fills infolist and the pagination, which the page template reads.
 */
#region
using System;
using System.Data;
using DRALEVIA.Business;
using DRALEVIA.Template;
using DRALEVIA.Core;

#endregion
namespace DRALEVIA.Page.person
{
    /// <summary>
    /// 收到的系统留言
    /// </summary>
    public class receiveinvestmentmessagelist : PersonBasePage
    {
        /// <summary>
        /// Rows of the current page, filled only by messagelsit.
        /// </summary>
        public DataTable infolist;
        #region 事件
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!Core.XYRequest.IsPost())
            {
                pageinfo.PageTitle = "我收到的系统留言信息";
                messagelsit();
            }
            else
            {
                string R_ID = "";
                if (XYRequest.GetFormString("message") == "删除")
                {
                    // sd_id is passed to OwnIds together with the view XYV_RecverManage and its
                    // M_ID and R_ID columns, and only a non-empty result goes on to the delete.
                    R_ID = OwnIds(XYRequest.GetFormString("sd_id"), "XYV_RecverManage", "M_ID", "R_ID");
                   
                     // When the result is empty, no message box is set and infolist stays unloaded
                     // for this response.
                     if (R_ID.ToString() != "")
                    {
                        int rint = 0;
                        rint = new DRALEVIA.Business.Message().Deletes(R_ID);
                        // Any result of zero or more counts as success, and PageError 1 with a
                        // meta refresh sends the browser to receivemessageList after 2 seconds.
                        if (rint >= 0)
                        {
                            pageinfo.PageError = 1;
                            pageinfo.MsgboxText = "删除成功！\n 系统会在5秒后自动跳转到指定页面！";
                            pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "person/receivemessageList." + config.Suffix + "\"> ";
                            pageinfo.MsgboxURL = "" + config.WebURL + "person/receivemessageList." + config.Suffix + "";
                        }
                        else
                        {
                            // On failure PageError is left unset, and only the text and the link
                            // back are filled.
                            pageinfo.MsgboxText = "删除失败！";
                            pageinfo.MsgboxURL = "" + config.WebURL + "person/receivemessageList." + config.Suffix + "";
                        }
                    }
                }
                else
                {
                    messagelsit();
                }
            }
        }
        #endregion
        public string ui_name = "";
        #region 方法
        public void messagelsit()
        {
            if (XYRequest.GetQueryString("PageIndex") != "")
            {
                pageinfo.PageIndex = Convert.ToInt32(XYRequest.GetQueryString("PageIndex"));
            }
            else
            {
                pageinfo.PageIndex = 1;
            }
            // U_ID=-1 picks the system-sent rows of the view, and R_ID limits them to the current
            // user as receiver; the same clause feeds both the row count and the page query.
            string sql = " where U_ID=-1 and  R_ID=" + userinfo.userid.ToString() + "";
            

            pageinfo.PageSize = 10;
            pageinfo.TotalRecord = Function.GetRows(" XYV_RecverManage ", "M_ID", sql);
            // The index used for paging is read again with GetInt, with 1 as the default, and
            // replaces the value set above.
            pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
            this.SetPagination(pageinfo.PageIndex, config.WebURL + "person/receiveinvestmentmessagelist." + config.Suffix + "", pageinfo.TotalRecord, pageinfo.PageSize);
            infolist = Function.GetPages(pageinfo.PageSize, pageinfo.PageIndex, sql, " order by M_AddTime  desc ", " XYV_RecverManage ", "M_ID, Title,M_AddTime,M_HasReply,type,UR_ID,M_Title,U_ID,M_UserName,M_CompanyName,type"," M_ID ");
        }
        #endregion
    }

}
