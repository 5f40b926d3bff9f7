/*
 * Takes a bank remittance confirmation from the signed-in user and stores it. A GET only copies
 * the email, real name and telephone from userinfo into mail, linkman and Telephone so the form
 * opens prefilled, then returns. A POST copies the form fields into a UserRemitInfo, ties it to
 * the current user id and saves it with UserRemit.Insert. Either way it then shows a message box
 * that redirects to person/index.
 */
#region
using System;
using System.Data;
using DRALEVIA.Business;
using DRALEVIA.Core;
using DRALEVIA.Template;
using Model = DRALEVIA.Model;
#endregion
namespace DRALEVIA.Page.person
{
    /// <summary>
    /// 汇款确认
    /// </summary>
    public class remit : PersonBasePage
    {
        public DataTable infolist;
        protected DRALEVIA.Business.UserInfo ui = new DRALEVIA.Business.UserInfo();
        protected DRALEVIA.Model.UserInfo eu=new DRALEVIA.Model.UserInfo();
        //企业电邮

        public string mail = "";
        //联系人
        public string linkman = "";
        //企业电话
        public string Telephone = "";
        public string ui_name = "";
        #region 事件
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = "汇款确认信息";
            pageinfo.OnLoadEvents = "";
            if (!Core.XYRequest.IsPost())
            {
                mail = userinfo.email;
                linkman = userinfo.realname;
                Telephone = userinfo.telephone;
                return;
            }

            Model.UserRemitInfo model=new Model.UserRemitInfo ();
            DRALEVIA.Business.UserRemit BLL = new DRALEVIA.Business.UserRemit();

            model.R_Name = XYRequest.GetFormString("R_Name");
            // The telephone is read from the form field named guohao, not from one named after
            // R_Tephone.
            model.R_Tephone = XYRequest.GetFormString("guohao");
            model.R_Email = XYRequest.GetFormString("R_Email");
            try
            {
                // A missing or unparsable remittance time falls back to the current server time
                // instead of failing the post.
                model.R_Time = Convert.ToDateTime(XYRequest.GetFormString("R_Time"));
            }
            catch
            {
                model.R_Time = DateTime.Now;
            }
            // The name for R_RName comes from the form field R_CName.
            model.R_RName = XYRequest.GetFormString("R_CName");
            // R_Money has no such fallback, so a value Convert.ToDecimal rejects raises its
            // exception out of OnLoad before anything is inserted.
            model.R_Money = Convert.ToDecimal( XYRequest.GetFormString("R_Money"));
            model.R_Account= XYRequest.GetFormString("R_Account");
            model.R_CAccount = XYRequest.GetFormString("R_CAccount");
            model.R_Bank = XYRequest.GetFormString("R_Bank");
            model.U_ID = userinfo.userid;
            int rint = 0;
            rint = BLL.Insert(model);
            // Any result of zero or more from Insert counts as success.
            if (rint >= 0)
            {
                pageinfo.PageError = 1;
                pageinfo.MsgboxText = "汇款确认信息发送成功！\n 系统会在5秒后自动跳转到指定页面！";
                pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "person/index." + config.Suffix + "\"> ";
                pageinfo.MsgboxURL = config.WebURL + "person/index." + config.Suffix + "";
            }
            else
            {
                // Failure also sets PageError 1 and the same 2-second refresh to person/index, so
                // the two branches differ only in the message text.
                pageinfo.PageError = 1;
                pageinfo.MsgboxText = "填写汇款确认信息失败！\n 系统会在5秒后自动跳转到指定页面！";
                pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "person/index." + config.Suffix + "\"> ";
                pageinfo.MsgboxURL = "" + config.WebURL + "person/index." + config.Suffix + "";
            }
        }

        #endregion
    }
}
