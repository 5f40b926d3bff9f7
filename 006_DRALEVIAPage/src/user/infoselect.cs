/*
 * Prepares the module selection page by collecting every module whose State is true on GET
 * requests. Visitors without a user id get a message box with an immediate refresh to the login
 * page.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using DRALEVIA.Business;
using DRALEVIA.Core;
using DRALEVIA.Configuration;
using DRALEVIA.Model;
using DRALEVIA.Page.Upload;


namespace DRALEVIA.Page.user
{
    /// <summary>
    /// infoselect 的摘要说明。
    /// </summary>
    public class infoselect : UserBasePage
    {
        public DataTable dt = new DataTable();
        protected List<ModuleInfo> moduleItems = new List<ModuleInfo>();
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            long userid = userinfo.userid;
           
            // This only sets message and refresh fields; the rest of OnLoad still runs afterwards.
            if (userid <= 0)
            {
                pageinfo.PageError = 1;
                pageinfo.MsgboxText = "<a href=\"" + config.WebURL + "login." + config.Suffix + "\">您还没有登录！！</a>";
                pageinfo.Meta = pageinfo.Meta +
                                "<meta http-equiv=refresh content=\"0; url=" + config.WebURL +
                                "login." + config.Suffix + "\"> ";
                
            }
          
           
            pageinfo.OnLoadEvents = "businessinfo();";
            if (!XYRequest.IsPost())
            {

                // Only modules with State true are exposed to the page, in their original order.
                foreach (ModuleInfo moduleitem in Module.Instance.ModuleItems)
                {
                    if (moduleitem.State)
                    {
                        moduleItems.Add(moduleitem);
                    }
                }
            }
        }

    }
} 
