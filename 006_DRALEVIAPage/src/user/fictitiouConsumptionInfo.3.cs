/*
 * Shows a signed-in member's virtual-account spending records, ten per page, newest first. On a
 * GET the constructor sets ui_name to "1" when the member has no name on file, loads the member's
 * details, and fills dt through Fictitioucountlist. A POST leaves dt unset. Without a login it
 * sets an error message and an immediate refresh to the login page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DRALEVIA.Template;
using DRALEVIA.Core;
using DRALEVIA.Business;
using DRALEVIA.Model;
using System.Data;

namespace DRALEVIA.Page.user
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
            pageinfo.OnLoadEvents = "financeinfo();";
            if (loginuserid != "")
            {
                if (!XYRequest.IsPost())
                {
                    if (loginuserid != "")
                    {
                        DRALEVIA.Business.UserInfo UI=new DRALEVIA.Business.UserInfo();
                        DRALEVIA.Model.UserInfo US=UI.GetItem(Convert.ToInt64(loginuserid));
                        if(US!=null && US.UI_Name.ToString()=="")
                        {
                            ui_name="1";
                        }
                        SetUserInfo(Convert.ToInt64(loginuserid));
                        Fictitioucountlist(Convert.ToInt64(loginuserid));
                    }
                }
            }
            else
            {
                pageinfo.PageError = 1;
                pageinfo.MsgboxText = "<a href=\"" + config.WebURL + "login." + config.Suffix + "\">您还没有登录，5秒种后自动跳转如果没有跳转请点击这里</a>";
                pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"0; url="+config.WebURL+"login." + config.Suffix + "\">";
            }
        }
        public void Fictitioucountlist(Int64 U_ID)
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
            // TotalRecord counts this member's rows in the view. U_ID is a number, so the where
            // text contains only digits.
            pageinfo.TotalRecord = Function.GetRows("XYV_FictitiouConsumptionlist", "FC_ID", " where U_ID=" + U_ID);

            // This overwrites the value parsed just above, so GetInt's result, with its default of
            // 1, is the one used. The earlier Convert.ToInt32 still throws on a non-numeric
            // PageIndex before this line runs.
            pageinfo.PageIndex = DRALEVIA.Core.XYRequest.GetInt("PageIndex", 1);
            // FPage builds the pager from the current page, the cashacount link, the total and the
            // page size. It must run after TotalRecord is set.
            FPage(pageinfo.PageIndex, "" + config.WebURL + "user/cashacount." + config.Suffix + "", pageinfo.TotalRecord, pageinfo.PageSize);
            dt = Function.GetPages(pageinfo.PageSize, pageinfo.PageIndex, " where U_ID=" + U_ID, " order by FC_Time desc", "XYV_FictitiouConsumptionlist", "*", "FC_ID");
        }
    }
}
