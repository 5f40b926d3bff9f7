/*
 * Builds the logged-in member's list of virtual-account consumption records, ten per page. The
 * login check runs when the field is initialised, before the constructor body. A logged-in visitor
 * gets the header info, and on a non-post request the member name and one page of rows from
 * XYV_FictitiouConsumptionlist, newest FC_Time first, in the public dt field. Anyone else gets a
 * page error and a redirect to the login page.
 */
using System;
using System.Data;
using DRALEVIA.Core;
using DRALEVIA.Template;
using DRALEVIA.Business;

namespace DRALEVIA.Page.person
{
    public class FictitiouConsumptionInfo : BasePage
    {
        public DataTable dt;
        public string ui_name = "";
        // 登录会员的编号：CheckUser 核对过 Cookie 中的 UserId 与 PassWord，未登录时为空
        private string loginuserid = CheckUser.CheckUserLogin() ? Utils.GetCookie("UserId") : "";
        public FictitiouConsumptionInfo()
        {
            pageinfo.PageTitle = "虚拟账户消费明细列表";
            pageinfo.OnLoadEvents = "";
          
            if (loginuserid != "")
            {
                SetUserInfo(Convert.ToInt64(loginuserid));//查询用户头部信息

                // The list is filled only on non-post requests, so on a post the field dt is left
                // unset.
                if (!XYRequest.IsPost())
                {
                    UserReg uregb = new UserReg();
                    DataTable dt = uregb.GetDataTable(Convert.ToInt64(loginuserid));
                    // The member name is copied only when exactly one row comes back; otherwise
                    // UserName keeps its previous value.
                    if (dt.Rows.Count == 1)
                    {
                        pageinfo.UserName = dt.Rows[0]["U_Name"].ToString();
                    }
                    Fictitioucountlist(Convert.ToInt64(loginuserid));
                }
            }
            else
            {
                // For example, with Suffix "aspx" the link and refresh target is WebURL followed
                // by "login.aspx".
                pageinfo.PageError = 1;
                pageinfo.MsgboxText = "<a href=\"" + config.WebURL + "login." + config.Suffix + "\">您还没有登录，5秒种后自动跳转如果没有跳转请点击这里</a>";
                pageinfo.Meta += "<meta http-equiv=refresh content=\"0; url=" + config.WebURL + "login." + config.Suffix + "\">";
                
            }
       }
        public void Fictitioucountlist(long U_ID)
        {

            pageinfo.PageSize = 10;
            if (XYRequest.GetQueryString("PageIndex").ToString() != "")
            {
                pageinfo.PageIndex = Convert.ToInt32(XYRequest.GetQueryString("PageIndex").ToString());
            }
            else
            {
                pageinfo.PageIndex = 1;
            }

            // The count and the page query share the same U_ID filter, so the total and the rows
            // describe the same set.
            pageinfo.TotalRecord = Function.GetRows("XYV_FictitiouConsumptionlist", "FC_ID", " where U_ID=" + U_ID);
            // PageIndex is read again with GetInt and a default of 1, and this value is the one
            // that FPage and GetPages receive.
            pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
            FPage(pageinfo.PageIndex, config.WebURL + "person/fictitiouconsumptioninfo." + config.Suffix, pageinfo.TotalRecord, pageinfo.PageSize);
            dt = Function.GetPages(pageinfo.PageSize, pageinfo.PageIndex, " where U_ID=" + U_ID, " order by FC_Time desc", "XYV_FictitiouConsumptionlist", "*", "FC_ID");

        }
    }
}
