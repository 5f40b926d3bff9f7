/*
 * Loads the brand shown on the shop brand detail page from the "id" query value. Without an id,
 * the field stays an empty BrandInfo. An id with no matching brand sends the visitor to the
 * message page.
 */
using System;
using System.Web;

using DRALEVIA.Configuration;
using DRALEVIA.Business;
using DRALEVIA.Model;
using DRALEVIA.Core;


namespace DRALEVIA.Page.shop
{
    public partial class brandinfo : ShopBasePage
    {
        protected BrandInfo brand = new BrandInfo();
        /// <summary>
        /// 页面初始化事件
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            //基类OnLoad
            base.OnLoad(e);
            Brand bod = new Brand();
            if (XYRequest.GetQueryString("id") != "")
            {
                long id = XYRequest.GetQueryInt64("id");
                brand = bod.GetItem(id);
                if (brand == null)
                {
                    GotoMsgBoxPage("信息不存在或已被删除！");
                }
            }
        }
    }
}
