/*
 * Lists the system messages the signed-in user has received, page by page, and deletes selected
 * messages on a form post. A non-post request sets the title and renders the list through
 * messagelsit. A post whose "message" field is "删除" passes the ids from "sd_id" to the business
 * Message class and then shows a message box pointing to receivemessageList. Any other post
 * renders the list again.
 */
using System;
using System.Data;
using DRALEVIA;
using DRALEVIA.Core;
using DRALEVIA.Configuration; 
using DRALEVIA.Template;
namespace DRALEVIA.Page.person
{
    public class receiveinvestmentmessagelist : PersonBasePage
    {
        public DataTable infolist;
        public string ui_name = "";
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if ((!XYRequest.IsPost()))
            {
                this.pageinfo.PageTitle = "我收到的系统留言信息";
                messagelsit();
                return;
            }
            if (XYRequest.GetFormString("message") == "删除")
            {
                string ids = "";
                ids = XYRequest.GetFormString("sd_id");
                // With no ids selected, no message box is set and the list is not loaded.
                if (ids.ToString() != "")
                {
                    int flage = 0;
                    DRALEVIA.Business.Message bmsg = new DRALEVIA.Business.Message();
                    flage = bmsg.Deletes(ids);
                    // Only a negative result from Deletes is treated as failure; zero or more
                    // counts as success.
                    if (flage >= 0)
                    {
                        this.pageinfo.PageError = 1;
                        this.pageinfo.MsgboxText = "删除成功！\n 系统会在5秒后自动跳转到指定页面！";
                        // A meta refresh is appended to any existing Meta so the browser moves to
                        // the received-message list after 2 seconds.
                        this.pageinfo.Meta = this.pageinfo.Meta + "<meta http-equiv=refresh content=\"2; url=" + this.config.WebURL + "person/receivemessageList." + this.config.Suffix + "\"> ";
                        this.pageinfo.MsgboxURL = "" + this.config.WebURL + "person/receivemessageList." + this.config.Suffix + "";

                    }
                    else
                    {
                        this.pageinfo.MsgboxText = "删除失败！";
                        this.pageinfo.MsgboxURL = "" + this.config.WebURL + "person/receivemessageList." + this.config.Suffix + "";
                    }
                }
            }
            else
            {
                messagelsit();
            }

        }

        /// <summary>
        /// 我收到的信息
        /// </summary>
        public void messagelsit()
        {
            if (XYRequest.GetQueryString("PageIndex") != "")
            {
                this.pageinfo.PageIndex = Convert.ToInt32(XYRequest.GetQueryString("PageIndex"));
            }
            else
            {
                this.pageinfo.PageIndex = 1;
            }
            // Only rows with U_ID equal to -1 and R_ID equal to the current user's id are counted
            // and listed.
            string _sqlwhere = " where U_ID=-1 and  R_ID=" + userinfo.userid.ToString() + "";
            // Ten messages are shown per page.
            this.pageinfo.PageSize = 10;
            this.pageinfo.TotalRecord = Function.GetRows(" XYV_RecverManage ", "M_ID", _sqlwhere);
            // 1 is passed as the default page index.
            pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
            this.SetPagination(this.pageinfo.PageIndex, "" + this.config.WebURL + "person/receiveinvestmentmessagelist." + this.config.Suffix + "", this.pageinfo.TotalRecord, this.pageinfo.PageSize);
            // The same where clause as the count keeps the pager in step with the data. Rows are
            // ordered by M_AddTime descending, and M_ID is passed as the key column.
            infolist = Function.GetPages(this.pageinfo.PageSize, this.pageinfo.PageIndex, _sqlwhere, " order by M_AddTime  desc ", " XYV_RecverManage ", "M_ID, Title,M_AddTime,M_HasReply,type,UR_ID,M_Title,U_ID,M_UserName,M_CompanyName,type", " M_ID ");
        }
    }
}
