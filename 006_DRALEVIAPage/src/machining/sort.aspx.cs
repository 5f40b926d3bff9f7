/*
 * Page class whose only behaviour is to run the inherited load handler, so everything it shows
 * comes from ForeBasePage and the page markup.
 */
using System;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DRALEVIA.Core;
using DRALEVIA.Business;
using DRALEVIA.Page.Upload;
using DRALEVIA.Model;
using DRALEVIA.Cache;
using System.Data.SqlClient;

namespace DRALEVIA.Page.machining
{
	/// <summary>
	///  产品信息浏览-分类处理事件类
	/// </summary>
    public class sort : ForeBasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }
    }
}
