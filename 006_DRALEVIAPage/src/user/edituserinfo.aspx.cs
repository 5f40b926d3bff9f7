/*
 * Lets a user complete or edit their profile. On a GET, OnLoad loads the stored record into eui,
 * notes whether instant messaging is enabled and builds a client-side InitUserInfo call with sex,
 * supply/buy flag and character. On a POST it reloads the record and, only if one exists,
 * EditUserInfo copies the form fields onto it and saves it through ui.Update. On success it
 * refreshes session data, trade counts and the completeness percentage before leaving through a
 * message page.
 */
using System;
using DRALEVIA.Business;
using DRALEVIA.Configuration;
using DRALEVIA.Core;
using DRALEVIA.Model;

namespace DRALEVIA.Page.user
{
    /// <summary>
    /// 完善个人资料页面
    /// </summary>
    public class edituserinfo : UserBasePage
    {
        /// <summary>
        /// Set true only on a GET when the IM feature is enabled, and false otherwise.
        /// </summary>
        protected bool isenabledim;
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.BarFlag = "3";
            pageinfo.PageTitle = "完善用户信息";
            
            if (!XYRequest.IsPost())
            {
                //表单显示存储的资料（采购产品、行业、类别等不在 userinfo 中）
                eui = ui.GetItem(userinfo.userid) ?? eui;
                if (FreeCode.Instance.IM.IsEnabled)
                {                    
                    imtoolname = FreeCode.Instance.IM.Name;
                    isenabledim = true;
                }
                // Maps the stored sex text to the form's codes: 先生 gives "1" and 女士 gives "0". Any
                // other value leaves it empty, so the script receives ''.
                string sex = "";
                if (userinfo.sex.Equals("先生"))
                {
                    sex = "1";
                }
                if (userinfo.sex.Equals("女士"))
                {
                    sex = "0";
                }
                
                // character passes through JavaScriptStringEncode so that quotes in it cannot end
                // the single-quoted script argument.
                pageinfo.OnLoadEvents = "InitUserInfo('" + sex + "','" + userinfo.supplyorbuy + "','" + System.Web.HttpUtility.JavaScriptStringEncode(userinfo.character) + "')";
            }
            else
            {
                // A POST reloads the record from storage instead of reusing the GET copy, and
                // nothing is saved when this user has no record.
                eui = ui.GetItem(userinfo.userid);
                if (eui != null)
                {
                    EditUserInfo(userinfo.userid);
                }
            }
        }

        /// <summary>
        /// 编辑用户信息
        /// </summary>
        /// <param name="U_ID">U_ID</param>
        private void EditUserInfo(long U_ID)
        {

            // Receives the result of ui.Update; a value above zero is treated as success.
            int count = 0;
            eui.UserId = userinfo.userid;
            // Most text fields are cleared when their form value is empty. Email and post are
            // overwritten only when non-empty, and telephone, fax and companyname are copied as
            // they are.
            if (XYRequest.GetFormString("linkman") != "")
            {
                eui.LinkMan = XYRequest.GetFormString("linkman");
            }
            else
            {
                eui.LinkMan = "";
            }
            if (XYRequest.GetFormString("email") != "")
            {
                eui.RegInfo.Email = XYRequest.GetFormString("email");
            }
            
            eui.Telephone = XYRequest.GetFormString("telephone");
            if (XYRequest.GetFormString("txtarea") != "")
            {
                eui.Address = XYRequest.GetFormString("txtarea");
            }
            else
            {
                eui.Address = "";
            }
            if (XYRequest.GetFormString("lbMobile") != "")
            {
                eui.Mobile = XYRequest.GetFormString("lbMobile");
            }
            else
            {
                eui.Mobile = "";
            }
            eui.Fax = XYRequest.GetFormString("fax");
            if (XYRequest.GetFormString("homepage") != "")
            {
                eui.HomePage = XYRequest.GetFormString("homepage");
            }
            else
            {
                eui.HomePage = "";
            }
            eui.Name = XYRequest.GetFormString("companyname");
            if (XYRequest.GetFormString("txtpostcard") != "")
            {
                eui.Postcode = XYRequest.GetFormString("txtpostcard");
            }
            else
            {
                eui.Postcode = "";
            }
            if (XYRequest.GetFormString("buyproduct") != "")
            {
                eui.BuyPro = XYRequest.GetFormString("buyproduct");
            }
            else
            {
                eui.BuyPro = "";
            }
            if (XYRequest.GetFormString("post") != "")
            {
                eui.Post = XYRequest.GetFormString("post");
            }
            if (XYRequest.GetFormString("section") != "")
            {
                eui.Section = XYRequest.GetFormString("section");
            }
            else
            {
                eui.Section = "";
            }
            // An empty supplyorbuy defaults to 1, and a non-numeric value makes Convert.ToInt16
            // throw.
            if (XYRequest.GetFormString("supplyorbuy") != "")
            {
                eui.SupplyOrBuy = System.Convert.ToInt16(XYRequest.GetFormString("supplyorbuy"));
            }
            else
            {
                eui.SupplyOrBuy = 1;
            }
            if (XYRequest.GetFormString("supplyproduct") != "")
            {
                // Full-width commas become ASCII ones and one trailing comma is dropped, so "a，b，"
                // becomes "a,b".
                string supplyproduct = XYRequest.GetFormString("supplyproduct").Replace("，",",");
                if (supplyproduct.Length > 0 && supplyproduct.Substring(supplyproduct.Length - 1, 1) == ",")
                {
                    supplyproduct = supplyproduct.Substring(0, supplyproduct.Length - 1);
                }
                eui.MainProduct = supplyproduct;
            }
            else
            {
                eui.MainProduct = "";
            }
            // AreaId and UserTypeId keep their stored values when the form field is empty.
            if (XYRequest.GetFormString("areatypeid") != "")
            {
                eui.AreaId = System.Convert.ToInt32(XYRequest.GetFormString("areatypeid"));
            }
            if (XYRequest.GetFormString("utype").ToString() != "")
            {
                eui.Character = XYRequest.GetFormString("utype").ToString();
            }
            else
            {
                eui.Character = "";
            }
            // Sex defaults to true; only an exact "0" in sext makes it false, the same "0" that
            // InitUserInfo receives for 女士.
            eui.Sex = true;
            if (XYRequest.GetFormString("sext").ToString() == "0")
            {
                eui.Sex = false;
            }
            if (XYRequest.GetFormString("companyid") != "")
            {
                eui.UserTypeId = System.Convert.ToInt64(XYRequest.GetFormString("companyid"));
            }
            eui.TradeIds = Utils.AppendComma(XYRequest.GetFormString("tradeid"));
            if (eui.RegAreaId.ToString() != "")
            {
                eui.RegAreaId = eui.RegAreaId;
            }
            else
            {
                eui.RegAreaId = 0;
            }
            eui.IM=XYRequest.GetFormString("txtIM");
            count = ui.Update(eui);
            
            if (count > 0)
            {
                // The session copy of the user is refreshed first. Then the trade category count
                // for the user's type is updated and the completeness percentage is recalculated.
                UpdateSessionUserInfo();
                Business.XYClass.UpdateInfoCount(SortType.TraDeCategory, eui.UserTypeId);
                int PerfectPercent = 0;
                PerfectPercent = new DRALEVIA.Business.UserReg().UpdateUserPerfectPercent(U_ID);
                // A zero percentage produces a not-logged-in message with a login link instead of
                // a redirect.
                if (PerfectPercent == 0)
                {
                    pageinfo.MsgboxText = "<a href=\"" + config.WebURL + "login." + config.Suffix + "\">您还没有登录！！</a>";
                }
                else
                {
                    // When UserRegisterAuditingType is false, an edit sets the u_user audit record
                    // back to NoPass. If that record can be read, it also stores a reason and
                    // advice asking the user to get in touch.
                    if (!this.webInfo.UserRegisterAuditingType)
                    {
                        Auditing auditing = new Auditing();
                        auditing.UpdatesAuditing(U_ID, "u_user", AuditingState.NoPass);
                        var auditingInfo = auditing.GetItem(U_ID.ToString(), "u_User");
                        if (auditingInfo != null)
                        {
                            auditingInfo.A_Reason = "修改企业资料后需要重新进行审核！";
                            auditingInfo.A_Advice = "建议您通过邮件或电话联系我们，以便及时处理！";
                            auditing.Update(auditingInfo);
                        }
                    }
                    GotoMsgBoxPage("资料完善成功！", config.WebURL + "user/index." + config.Suffix);
                }
                
            }
            else
            {
                GotoMsgBoxPage("操作失败！", config.WebURL + "user/edituserinfo." + config.Suffix);
            }
        }

        /// <summary>
        /// eui starts as an empty model instance so the GET form still has an object when GetItem
        /// returns null.
        /// </summary>
        protected DRALEVIA.Business.UserInfo ui = new DRALEVIA.Business.UserInfo();
        protected DRALEVIA.Model.UserInfo eui = new DRALEVIA.Model.UserInfo();
        protected string imtoolname = "";
        
    }
}
