/*
 * On a GET, sets err to a fixed error text chosen by the key query value, for the page template to
 * show.
 */
using System;
using System.Web;
using DRALEVIA.Core;
using DRALEVIA.Template;

namespace DRALEVIA.Page.user
{
    public class errinfo : UserBasePage
    {
        public string err = "";
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!XYRequest.IsPost() && XYRequest.GetQueryString("key") != "")
            {
                string key = XYRequest.GetQueryString("key");
                // Only 002 and 003 are mapped; any other key, or a post, leaves err empty.
                switch (key)
                {
                    case "002"://数据库错误
                        err = "数据库错误！";
                        break;
                    case "003"://系统错误
                        err = "系统错误！";
                        break;
                }
            }
        }
    }
}
