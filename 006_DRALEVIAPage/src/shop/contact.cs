/*
 * Shows the contact view of a member's shop and accepts inquiries sent from it, but only when the
 * u_name query value is present. Recent company messages load into msglist. If the shop owner was
 * found, a POST sends an inquiry to that owner and returns. A GET instead queues a click-count
 * script and fills the inquiry title.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DRALEVIA.Business;
using DRALEVIA.Core;
using System.Data;
using DRALEVIA.Template;

namespace DRALEVIA.Page.shop
{
    public class contact : ShopBasePage
    {
        public DataTable msglist;
        public string ghao = "86";
        public string titleinfo = "";
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);

            if (XYRequest.GetQueryString("u_name") != "")
            {
                if (webInfo.SystemMessageNumber.ToString() != "")
                {
                    msglist = GetExpressMessage("company");
                }

                if (shopuserinfo != null)
                {
                    if (pageinfo.IsPost)
                    {
                        SendInquiry(shopuserinfo.userid);
                        return;
                    }
                    pageinfo.OnLoadEvents += "GetClickNum('company','" + infotype + "','" + infoid + "','" + shopuserinfo.userid + "');";

                    titleinfo = "我对您在" + config.WebName + "开设的网店中发布的信息很感兴趣";
                }
            }
        }
    }
}
