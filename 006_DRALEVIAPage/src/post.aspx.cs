/*
 * Entry page for publishing an item. On a first load with no module name it collects the enabled
 * modules for selection. With a module name and a signed-in user, it redirects to post_input for
 * that module.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

using DRALEVIA.Configuration;
using DRALEVIA.Business;
using DRALEVIA.Core;
using DRALEVIA.Model;
using DRALEVIA.Template;

namespace DRALEVIA.Page
{
    /// <summary>
    /// 发布信息
    /// </summary>
    public class post : ForeBasePage
    {
        protected List<ModuleInfo> moduleItems = new List<ModuleInfo>();
        protected ModuleInfo module;
        protected bool ispayment;
        private long infoId;
        protected string initvalue = "";
        protected string infotypestr = "";
        protected string moduleName = "";
        protected string message = "";
       
        protected string usertype = "";
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!XYRequest.IsPost())
            {
                string mname = XYRequest.GetString("module").Trim();
                moduleName = mname;
                if (mname.Equals(""))
                {
                    // Only modules whose State is true are offered. The list stays empty on posts
                    // and whenever a module name is given.
                    foreach (Configuration.ModuleInfo tmpModule in Configuration.Module.Instance.ModuleItems)
                    {
                        if (tmpModule.State == true)
                        {
                            moduleItems.Add(tmpModule);
                        }
                    }
                }
                // A module name without a signed-in user (userinfo null or userid not positive)
                // causes no redirect.
                if ((!mname.Equals("")) && userinfo != null && userinfo.userid > 0)// 模块属性不为空,判断模块属性是否存在
                {
                    GotoPage(webInfo.WebDomain + "post_input." + webInfo.WebSuffix + "?module=" + mname);
                }
            }
        }

        
	}
}
