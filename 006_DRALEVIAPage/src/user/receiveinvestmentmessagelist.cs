/*
 * Shows the signed-in user a paged list of received messages whose sender U_ID is -1 or -2, and
 * deletes selected messages on a post-back. A GET, or any post that is not the delete button,
 * calls messagelsit to fill infolist. A delete runs only when IsOwnedIds confirms that every
 * submitted id belongs to the user. It then sets the message box text and returns without
 * rebinding the list.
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
using DRALEVIA.Configuration;
using DRALEVIA.Template;


namespace DRALEVIA.Page.user
{
    public class receiveinvestmentmessagelist : UserBasePage
    {
        public DataTable infolist;
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.OnLoadEvents = " messageinfo();";

            if ( !XYRequest.IsPost())
            {
                pageinfo.PageTitle = "我收到的系统留言信息";
                this.messagelsit();
            }
            else
            {
                if(XYRequest.GetFormString("message")=="删除")
                {
                    string sd_id = "";
                    sd_id = XYRequest.GetFormString("sd_id");
                    // If the ids are empty or not all owned, nothing further happens on this
                    // request and infolist is left unset.
                    if (sd_id.ToString() != "" && sd_id!=null && IsOwnedIds(sd_id))
                    {
                        int result = 0;
                        Message mes = new Message();
                        result = mes.Deletes(sd_id);
                        // Zero or more counts as success. Both outcomes point the message box at
                        // receivemessageList, and success also adds a meta refresh to that page
                        // after 2 seconds.
                        if (result >= 0)
                        {
                            this.pageinfo.PageError = 1;
                            this.pageinfo.MsgboxText = "删除成功！\n 系统会在5秒后自动跳转到指定页面！";
                            pageinfo.Meta += "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "user/receivemessageList." + config.Suffix + "\"> ";
                            this.pageinfo.MsgboxURL = "" + config.WebURL + "user/receivemessageList." + config.Suffix + "";
                            return;
                        }
                        else
                        {
                            this.pageinfo.MsgboxText = "删除失败！";
                            this.pageinfo.MsgboxURL = "" + config.WebURL + "user/receivemessageList." + config.Suffix + "";
                            return;
                        }                      
                    }                   
                }
                else
                {
                    
                    messagelsit();
                }
            }
           
        }
        private bool IsOwnedIds(string ids)
        {
            // Every comma-separated part must parse as an int, or the whole list is refused. The
            // rows in XYV_RecverManage with those M_IDs and the user as UR_ID must then match the
            // part count exactly, so for "3,7" both messages must be the user's.
            string[] parts = ids.Split(',');
            foreach (string p in parts)
            {
                int n;
                if (!int.TryParse(p, out n)) return false;
            }
            return Function.GetRows(" XYV_RecverManage ", "M_ID", " where M_ID in (" + ids + ") and UR_ID=" + userinfo.userid.ToString()) == parts.Length;
        }
        public void messagelsit()
        {
            string PageUrl = config.WebURL + "user/receiveinvestmentmessagelist." + config.Suffix + "";
            // A non-numeric PageIndex makes Convert.ToInt32 throw. An absent one means page 1.
            if (XYRequest.GetQueryString("PageIndex") != "")
            {
                pageinfo.PageIndex = Convert.ToInt32(XYRequest.GetQueryString("PageIndex"));
            }
            else
            {
                pageinfo.PageIndex = 1;
            }           
           string strwhere =  " where (U_ID=-1 or U_ID=-2) and  UR_ID="+userinfo.userid.ToString() + "";
            // The nosee value filters on M_HasReply, read through GetInt with 0 as the default. It
            // is also appended to the pager URL, using ? here because PageUrl has no query string
            // yet.
            if (XYRequest.GetQueryString("nosee") != "")
            {
                strwhere += " and M_HasReply=" + XYRequest.GetInt("nosee", 0);
                if (PageUrl.IndexOf('?') == -1)
                {
                    PageUrl += "?nosee=" + XYRequest.GetQueryString("nosee");
                }
                else
                {
                    PageUrl += "&nosee=" + XYRequest.GetQueryString("nosee");
                }
            }
            this.pageinfo.PageSize = 10;
            // TotalRecord holds the matching count that SetPagination uses, with ten rows per page
            // ordered newest first.
            this.pageinfo.TotalRecord = Function.GetRows(" XYV_RecverManage ", "M_ID", strwhere);
            base.SetPagination(pageinfo.PageIndex, PageUrl, pageinfo.TotalRecord, pageinfo.PageSize);
            infolist = Function.GetPages(this.pageinfo.PageSize, this.pageinfo.PageIndex, strwhere, " order by M_AddTime  desc ", " XYV_RecverManage ", "M_ID, Title,M_AddTime,M_HasReply,type,UR_ID,M_Title,U_ID,M_UserName,M_CompanyName,type", " M_ID ");
         }

    }
}
