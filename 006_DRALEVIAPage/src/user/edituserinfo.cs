/*
 * Lets the signed-in user complete their profile. A GET passes the IM settings to the template and
 * queues an InitUserInfo script call with the sex, supply-or-buy and character values. A POST
 * reloads the stored record into eui; if it exists, EditUserInfo overwrites it with form values,
 * saves it, refreshes the session copy and updates the completeness percentage. When
 * UserRegisterAuditingType is false, an already audited profile is reset to not audited after the
 * save. The outcome goes back through the pageinfo message-box fields.
 */
namespace DRALEVIA.Page.user
{
    using System;
    using System.Data;
    using System.Web;
    using DRALEVIA.Business;
    using DRALEVIA.Configuration;
    using DRALEVIA.Core;
    using DRALEVIA.Model;
    using DRALEVIA.Page;
    using DRALEVIA.Template;

    public class edituserinfo : UserBasePage
    {
        public string sex = "";
        /// <summary>
        /// ui loads and saves the record; eui holds the record being edited and is replaced on POST
        /// by the stored copy.
        /// </summary>
        protected DRALEVIA.Business.UserInfo ui = new DRALEVIA.Business.UserInfo();
        protected DRALEVIA.Model.UserInfo eui = new DRALEVIA.Model.UserInfo();
        public string Area = "";
        public string fh = "";
        public string HomePage = "";
        public string License = "";
        public string linkman = "";
        public string Linhone = "";
        public string Mobil = "";
        public string Number = "";
        public string Postcode = "";
        public string Synopsis = "";
        public string Character = "";
        public string Name = "";
        public string companyname = "";
        public string post = "";
        public string section = "";
        public string supplyp = "";
        public string buyp = "";
        public string email = "";
        public string tephongh = "+86";
        public string faxgh = "+86";
        public string homepage = "http://";
        public string AreaID = "";
        public string CompanyID = "";
        protected bool isenabledim = false;
        protected string imtoolname = "";

        /// <summary>
        /// Starts from the record loaded in OnLoad, so fields not touched below keep their stored
        /// values. The form fields fall into three groups. Most are reset to empty when left blank.
        /// Email, post, areatypeid and companyid change only when a value is sent. Telephone, fax,
        /// companyname and txtIM are copied as they come.
        /// </summary>
        private void EditUserInfo(long U_ID)
        {
            int i = 0;
            eui.U_ID = userinfo.userid;
            if (XYRequest.GetFormString("linkman") != "")
            {
                eui.UI_LinkMan = XYRequest.GetFormString("linkman");
            }
            else
            {
                eui.UI_LinkMan = "";
            }
            if (XYRequest.GetFormString("email") != "")
            {
                eui.UI_Email = XYRequest.GetFormString("email");
            }
            eui.Telephone = XYRequest.GetFormString("telephone");
            if (XYRequest.GetFormString("txtarea") != "")
            {
                eui.UI_Area = XYRequest.GetFormString("txtarea");
            }
            else
            {
                eui.UI_Area = "";
            }
            if (XYRequest.GetFormString("lbMobile") != "")
            {
                eui.UI_Mobil = XYRequest.GetFormString("lbMobile");
            }
            else
            {
                eui.UI_Mobil = "";
            }
            eui.Fax = XYRequest.GetFormString("fax");
            if (XYRequest.GetFormString("homepage") != "")
            {
                eui.UI_HomePage = XYRequest.GetFormString("homepage");
            }
            else
            {
                eui.UI_HomePage = "";
            }
            eui.UI_Name = XYRequest.GetFormString("companyname");
            if (XYRequest.GetFormString("txtpostcard") != "")
            {
                eui.UI_Postcode = XYRequest.GetFormString("txtpostcard");
            }
            else
            {
                eui.UI_Postcode = "";
            }
            if (XYRequest.GetFormString("buyproduct") != "")
            {
                eui.U_BuyProduct = XYRequest.GetFormString("buyproduct");
            }
            else
            {
                eui.U_BuyProduct = "";
            }
            if (XYRequest.GetFormString("post") != "")
            {
                eui.U_Post = XYRequest.GetFormString("post");
            }
            if (XYRequest.GetFormString("section") != "")
            {
                eui.U_Section = XYRequest.GetFormString("section");
            }
            else
            {
                eui.U_Section = "";
            }
            if (XYRequest.GetFormString("supplyorbuy") != "")
            {
                // Convert.ToInt16 throws FormatException for non-numeric text; an empty field sets
                // U_Way to 1.
                eui.U_Way = Convert.ToInt16(XYRequest.GetFormString("supplyorbuy"));
            }
            else
            {
                eui.U_Way = 1;
            }
            if (XYRequest.GetFormString("supplyproduct") != "")
            {
                // Full-width commas become ASCII commas and one trailing comma is dropped, so
                // "a，b，" becomes "a,b".
                string SupplyProduct = XYRequest.GetFormString("supplyproduct").Replace("，", ",");
                if (SupplyProduct.Length > 0 && SupplyProduct.Substring(SupplyProduct.Length - 1, 1) == ",")
                {
                    SupplyProduct = SupplyProduct.Substring(0, SupplyProduct.Length - 1);
                }
                eui.U_PType = SupplyProduct;
            }
            else
            {
                eui.U_PType = "";
            }
            if (XYRequest.GetFormString("areatypeid") != "")
            {
                // Non-numeric areatypeid or companyid input throws FormatException; an empty value
                // keeps the stored Area_ID or UT_ID.
                eui.Area_ID = Convert.ToInt32(XYRequest.GetFormString("areatypeid"));
            }
            if (XYRequest.GetFormString("utype").ToString() != "")
            {
                eui.UI_Character = XYRequest.GetFormString("utype").ToString();
            }
            else
            {
                eui.UI_Character = "";
            }
            // Sex is saved as true unless sext is exactly "0", so a missing or unexpected value
            // saves as true.
            eui.UI_Sex = true;
            if (XYRequest.GetFormString("sext").ToString() == "0")
            {
                eui.UI_Sex = false;
            }
            if (XYRequest.GetFormString("companyid") != "")
            {
                eui.UT_ID = Convert.ToInt64(XYRequest.GetFormString("companyid"));
            }
            if (eui.AC_ID.ToString() != "")
            {
                eui.AC_ID = eui.AC_ID;
            }
            else
            {
                eui.AC_ID = 0;
            }

            eui.IM = XYRequest.GetFormString("txtIM");
            // Only a positive Update count counts as saved; zero or less shows the error text and
            // links back to this form.
            i = this.ui.Update(this.eui);
            if (i > 0)
            {
                // Refreshes the session copy of the user so it matches the saved record.
                base.UpdateSessionUserInfo();

                // A zero result from UpdateUserPerfectPercent is treated as not signed in, and the
                // page shows a login link instead of the success message.
                int j = new UserReg().UpdateUserPerfectPercent(U_ID);
                if (j == 0)
                {
                    pageinfo.MsgboxText = "<a href=\"" + config.WebURL + "login." + config.Suffix + "\">您还没有登录！！</a>";
                }
                else
                {
                    if (!this.webInfo.UserRegisterAuditingType)
                    {
                        // Reads this user's u_User row from pl_Auditing. A_IsAudited is compared
                        // as text, so a stored true matches "true" after ToLower.
                        DataTable dt = Function.GetDataTable(" where DescTabName='u_User' and DescTabID=" + U_ID, "", "pl_Auditing");
                        if (dt.Rows.Count > 0 && dt.Rows[0]["A_IsAudited"].ToString().ToLower() == "true")
                        {
                            Auditing audit = new Auditing();
                            // A profile that was already audited drops back to NotAudited once it
                            // is edited.
                            audit.UpdatesAuditing(U_ID, "u_User", AuditingState.NotAudited);
                        }
                    }
                    pageinfo.PageError = 1;
                    pageinfo.MsgboxText = " 资料完善成功！\n 系统会在2秒后自动跳转到指定页面！";

                    // The meta refresh sends the browser to user/index after 2 seconds.
                    pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "user/index." + config.Suffix + "\"> ";

                    pageinfo.MsgboxURL = "" + config.WebURL + "user/index." + config.Suffix + "";
                }
            }
            else
            {
                pageinfo.PageError = 1;
                pageinfo.MsgboxText = "填写资料错误！";
                pageinfo.MsgboxURL = "" + config.WebURL + "user/edituserinfo." + config.Suffix + "";
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.BarFlag = "3";
            pageinfo.PageTitle = "完善用户信息";
            if (!XYRequest.IsPost())
            {
                // The IM name and flag keep their defaults, empty and false, unless the IM feature
                // is enabled.
                if (FreeCode.Instance.IM.IsEnabled)
                {
                    imtoolname = FreeCode.Instance.IM.Name;
                    isenabledim = true;
                }
                string sex = "";
                // Maps the stored sex text to form codes: 先生 gives "1", 女士 gives "0" and anything
                // else gives an empty string. InitUserInfo receives this code as its first
                // argument.
                if (userinfo.sex.Equals("先生"))
                {
                    sex = "1";
                }
                if (userinfo.sex.Equals("女士"))
                {
                    sex = "0";
                }
                pageinfo.OnLoadEvents = "InitUserInfo('" + sex.ToString() + "','" + userinfo.supplyorbuy + "','" + userinfo.character + "')";
            }
            else
            {
                // The stored record is loaded first, so fields the form leaves out keep their
                // saved values.
                eui = ui.GetItem(userinfo.userid);
                if ((eui != null))
                {
                    this.EditUserInfo(userinfo.userid);
                }
            }
        }
    }
}
