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
        public FictitiouConsumptionInfo()
        {
            pageinfo.PageTitle = "虚拟账户消费明细列表";
            pageinfo.OnLoadEvents = "";
          
            if (Utils.GetCookie("U_ID") != "")
            {
                SetUserInfo(Convert.ToInt64(Utils.GetCookie("U_ID")));//查询用户头部信息

                if (!XYRequest.IsPost())
                {
                    UserReg uregb = new UserReg();
                    DataTable dt = uregb.GetDataTable(Convert.ToInt64(Utils.GetCookie("U_ID")));
                    if (dt.Rows.Count == 1)
                    {
                        pageinfo.UserName = dt.Rows[0]["U_Name"].ToString();
                    }
                    Fictitioucountlist(Convert.ToInt64(Utils.GetCookie("U_ID")));
                }
            }
            else
            {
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

            pageinfo.TotalRecord = Function.GetRows("XYV_FictitiouConsumptionlist", "FC_ID", " where U_ID=" + U_ID);
            pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
            FPage(pageinfo.PageIndex, config.WebURL + "person/fictitiouconsumptioninfo." + config.Suffix, pageinfo.TotalRecord, pageinfo.PageSize);
            dt = Function.GetPages(pageinfo.PageSize, pageinfo.PageIndex, " where U_ID=" + U_ID, " order by FC_Time desc", "XYV_FictitiouConsumptionlist", "*", "FC_ID");

        }
    }
}
