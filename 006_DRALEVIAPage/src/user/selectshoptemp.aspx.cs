/*
 * Lets the signed-in user choose the template for their online shop. A post saves the
 * curSelTempName form value, or default when it is blank, through UserReg.UpdateTmepName and then
 * shows a message page. The page markup calls GetSkins, GetThemes and GetCurTempInfo. These ask
 * the template layer for the skins and themes allowed for the user's id and grade, and for details
 * of the template stored for the user.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DRALEVIA.Configuration;
using DRALEVIA.Model;
using DRALEVIA.Business;
using DRALEVIA.Core;
using DRALEVIA.Template;

namespace DRALEVIA.Page.user
{
    public class selectshoptemp : UserBasePage
    {
        #region

        public string tempname = "";
        protected DRALEVIA.Template.ShopAboutInfo curTempInfo;

        #endregion

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (DRALEVIA.Core.XYRequest.IsPost())
            {                
                string selTempName = DRALEVIA.Core.XYRequest.GetFormString("curSelTempName").Trim() ;
                if (selTempName.Equals(""))
                    selTempName = "default";

                int result = new DRALEVIA.Business.UserReg().UpdateTmepName(userinfo.userid, selTempName);

                // Only -2 is treated as failure; any other return value, including other
                // negatives, reports success.
                if (result != -2)
                {
                    base.GotoMsgBoxPage("选择网店模板成功!", (config.WebURL + "user/selectshoptemp." + config.Suffix));
                }
                else
                    base.GotoMsgBoxPage("选择网店模板失败!", (config.WebURL + "user/selectshoptemp." + config.Suffix));
            }
        }

        protected DataTable GetSkins()
        {
            return new DRALEVIA.Template.ShopTemplate().GetSkins(userinfo.userid, userinfo.gradeid);
        }

        protected DataTable GetThemes(object skinDir)
        {
            // skinDir arrives as an object from data binding and is turned into a string before
            // the lookup.
            return new DRALEVIA.Template.ShopTemplate().GetThemes(skinDir.ToString(),userinfo.userid, userinfo.gradeid);
        }

        protected DRALEVIA.Template.ShopAboutInfo GetCurTempInfo()
        {
            string tempName = "";


            DRALEVIA.Business.UserReg UserReg = new DRALEVIA.Business.UserReg();
            DRALEVIA.Model.UserRegInfo userinfo = UserReg.GetItem(this.userinfo.userid);

            // When no user record is found, the literal name userTempName is used for the lookup.
            if (userinfo == null)
                tempName = "userTempName";
            else
                tempName = userinfo.TemplateName;

            DRALEVIA.Template.ShopAboutInfo infoshopAbout = new DRALEVIA.Template.ShopAbout().GetUserCurTempInfo(tempName);

            return infoshopAbout;
        }
    }
}
