/*
 * Search page class that adds nothing beyond the inherited load handler; its output comes from
 * ForeBasePage and the markup.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DRALEVIA.Core;
using DRALEVIA.Template;
using DRALEVIA.Business;
namespace DRALEVIA.Page.search
{
	/// <summary>
	///  信息搜索页面加载处理事件类
	/// </summary>
    public class advanced_search : ForeBasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

    }
}
