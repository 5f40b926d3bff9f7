/*
 * Acts as the entry page for posting information, and does its work only on GET. It reads the
 * module query value. With no value, it gathers every module whose State is true into moduleItems
 * for the template to list. With a value and a signed-in user, it redirects to post_input for that
 * module.
 */
namespace DRALEVIA.Page
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using DRALEVIA.Configuration;
    using DRALEVIA.Page;
    using DRALEVIA.Template;
    using DRALEVIA.Core;
    using System.Web;

    public class post : ForeBasePage
    {
        protected ModuleInfo module;
        protected string initvalue = "";
        protected string infotypestr = "";
        protected string moduleName = "";
        protected string message = "";
        protected List<ModuleInfo> moduleItems = new List<ModuleInfo>();
        protected string usertype = "";
        protected bool ispayment = false;
        private long infoId = 0L;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!XYRequest.IsPost())
            {
                string eModuleName = XYRequest.GetString("module").Trim();
                moduleName = eModuleName;
                if (eModuleName.Equals(""))
                {
                    foreach (ModuleInfo item in Module.Instance.ModuleItems)
                    {
                        if (item.State)
                        {
                            moduleItems.Add(item);
                        }
                    }
                }
                // A named module with no signed-in user leaves moduleItems empty and does not
                // redirect, so the page renders as is.
                if (!eModuleName.Equals("") && userinfo != null && userinfo.userid > 0)
                    GotoPage(webInfo.WebDomain + "post_input." + webInfo.WebSuffix + "?module=" + eModuleName);
            }
        }
    }
}
