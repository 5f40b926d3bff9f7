/*
 * On a first, non-post request, queues the client-side isReg() call on load and gives the template
 * the site's IsRegister setting as lowercase text in isUser, so a true setting yields "true".
 */
using System;
using DRALEVIA.Template;
using DRALEVIA.Core;
using DRALEVIA.Configuration;
using DRALEVIA.Business;

namespace DRALEVIA.Page
{
    public class Register : BasePage
    {
        protected string isUser = "";
        public Register()
            : base()
        {

            if (!XYRequest.IsPost())
            {
                pageinfo.OnLoadEvents = "isReg();";
                isUser = WebInfo.Instance.IsRegister.ToString().ToLower();
            }

        }
    }
}
