/*
 * Lists the business-information messages the signed-in member has received, from the
 * XYV_ReceiveBusinessMessage view, and deletes selected ones. A GET, or a POST without the 删除
 * button value, runs messagelsit. messagelsit filters by recipient plus optional type, reply and
 * restore values, counts the matches, builds the pager and loads ten rows into infolist. A delete
 * POST passes sd_id through OwnIds before Message.Deletes. It then sets a message box pointing at
 * the receivemessageList page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DRALEVIA.Template;
using DRALEVIA.Core;
using DRALEVIA.Business;
using System.Data;
using System.Data.SqlClient;
using DRALEVIA.Configuration;

namespace DRALEVIA.Page.person
{
    public class receiveoffermessagelist : PersonBasePage
    {
        public DataTable infolist;
      
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (!XYRequest.IsPost())
            {
                // The title is set only on GET; a POST does not set PageTitle here.
                pageinfo.PageTitle = "我收到的商业信息留言信息";

                messagelsit();
            }
            else
            {
                if (XYRequest.GetFormString("message") == "删除")
                {
                    string ids = "";

                    ids = XYRequest.GetFormString("sd_id");

                    // OwnIds is given the view, the id column and the owner column. An empty
                    // result skips the delete and leaves no message set.
                    ids = OwnIds(ids, "XYV_ReceiveBusinessMessage", "M_ID", "R_ID");
                    
                    if (ids.ToString() != "")
                    {
                        int i = 0;
                       
                        Message m = new Message();
                       
                        i = m.Deletes(ids);

                        // A negative return from Deletes is the failure case. The success path
                        // sets PageError and a meta refresh after 2 seconds.
                        if (i >= 0)
                        {
                            pageinfo.PageError = 1;
                            
                            pageinfo.MsgboxText = "删除成功！\n 系统会在5秒后自动跳转到指定页面！";
                            
                            pageinfo.Meta += "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "person/receivemessageList." + config.Suffix + "\"> ";
                            
                            pageinfo.MsgboxURL = config.WebURL + "person/receivemessageList." + config.Suffix + "";
                        }
                        else
                        {
                            pageinfo.MsgboxText = "删除失败！";
                            
                            pageinfo.MsgboxURL = config.WebURL + "person/receivemessageList." + config.Suffix + "";
                        }
                    }
                }
                else
                {
                    messagelsit();
                }
            }
        }

        public string ui_name = "";

        public void messagelsit()
        {
            // Convert.ToInt32 throws on non-numeric text. The GetInt call with default 1 after the
            // row count replaces this value.
            if (XYRequest.GetQueryString("PageIndex") != "")
            { pageinfo.PageIndex = Convert.ToInt32(XYRequest.GetQueryString("PageIndex")); }
            else
            { pageinfo.PageIndex = 1; }

            // Every query is limited to rows whose R_ID is the current user's id. The type value
            // goes through MyConvert.GetInt32 before it is joined into the SQL.
            string _sqlwhere = " where R_ID=" + userinfo.userid.ToString ();


            if (XYRequest.GetQueryString("type") != "")
            { _sqlwhere += " and M_SenderType=" + MyConvert.GetInt32(XYRequest.GetQueryString("type")); }

            if (XYRequest.GetQueryString("nosee") == "0")
            { _sqlwhere += " and M_HasReply=0"; }

            if (XYRequest.GetQueryString("nosee") == "1")
            { _sqlwhere += " and M_HasReply=1"; }

            if (XYRequest.GetQueryString("restore") == "1")
            { _sqlwhere += " and M_Restore=1"; }

            pageinfo.PageSize = 10;

            // The total uses the same _sqlwhere as the page query, so the pager follows the
            // filtered list.
            pageinfo.TotalRecord = Function.GetRows(" XYV_ReceiveBusinessMessage"
               , "M_ID", _sqlwhere);

            // 获取当前页码
            pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);

            // 产生导航条
            SetPagination(pageinfo.PageIndex, config.WebURL + "person/receiveoffermessagelist." + config.Suffix + "", pageinfo.TotalRecord, pageinfo.PageSize);


            infolist = Function.GetPages(pageinfo.PageSize, pageinfo.PageIndex, _sqlwhere, " order by M_AddTime  desc ",
               " XYV_ReceiveBusinessMessage"
            , "M_ID, Title,M_AddTime,M_HasReply,type,UR_ID,M_Title,U_ID,M_UserName,M_CompanyName,type"
            , " M_ID ");
        }
    }
}
