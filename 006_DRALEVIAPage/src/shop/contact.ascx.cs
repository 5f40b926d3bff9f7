/*
 * Prepares the shop contact page when a u_name query value is present. It loads the quick-message
 * entries for the company module. Once the shop owner is known, it queues a client-side
 * click-count call and a default message title that names the site.
 */
using System;
using System.Data;
using DRALEVIA.Configuration;
using DRALEVIA.Core;
using DRALEVIA.Business;
using DRALEVIA.Model;


namespace DRALEVIA.Page.shop
{
    /// <summary>
    /// 店铺——联系我们页面
    /// </summary>
    public class contact : ShopBasePage
    {
        public string ghao = "86";

        public string titleinfo = "";

        /// <summary>
        /// 系统留言列表
        /// </summary>
        public DataTable msglist;
        /// <summary>
        /// 页面初始化事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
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
                    // Appends rather than replaces, so load handlers set earlier still run. The
                    // call passes the module type, the info id and the shop owner's id.
                    pageinfo.OnLoadEvents = pageinfo.OnLoadEvents + "GetClickNum('company','" + infotype + "','" + infoid + "','" + shopuserinfo.userid + "');";
                    titleinfo = "我对您在" + config.WebName + "开设的网店中发布的信息很感兴趣";
                }
            }
        }
    }
}
