/*
 * Edits one of the user's job postings. A GET loads the record by the EI_ID query value into ei
 * for the form. A POST builds a new Engageinfo from the form fields and saves it through the
 * business Update. After a successful save the record is reloaded so ei holds the stored values,
 * and a message box with a two-second refresh points back to the posting list.
 */
using System;
using System.Web;
using System.Drawing.Imaging;
using DRALEVIA.Configuration;
using DRALEVIA.Core;
using DRALEVIA.Business;
using DRALEVIA.Model;
using DRALEVIA.Template;

namespace DRALEVIA.Page.user
{
    public class engageedit : UserBasePage
    {
        /// <summary>
        /// Record shown in the form; it stays a new empty Engageinfo until Getengage loads one.
        /// </summary>
        protected DRALEVIA.Model.Engageinfo ei = new DRALEVIA.Model.Engageinfo();
        protected DRALEVIA.Model.UserInfo eu = new DRALEVIA.Model.UserInfo();
        protected DRALEVIA.Model.UserRegInfo ur = new DRALEVIA.Model.UserRegInfo();
        public string dtime = "";
        public string tephone = "";
        public string fax = "";
        public string AreaID = "";
        public long EI_ID = 0;
        public string engageaid = "";

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = "修改招聘信息";
            // EI_ID comes from the query string on both GET and POST, so the form must post back
            // to a URL that still carries it.
            EI_ID = Convert.ToInt64(XYRequest.GetQueryString("EI_ID"));
            if (XYRequest.IsPost())
            {
                Edit();
            }
            else
            {
                Getengage(EI_ID);
            }
        }

        public void Getengage(long EI_ID)
        {
            DRALEVIA.Business.Engageinfo engageinfo = new DRALEVIA.Business.Engageinfo();
            DRALEVIA.Business.UserInfo userinfo = new DRALEVIA.Business.UserInfo();
            // Reads the record from the XYV_Engageinfo view by its ID.
            ei = engageinfo.GetItem(EI_ID, "XYV_Engageinfo");
        }

        public void Edit()
        {
            DRALEVIA.Model.Engageinfo myaccount = new DRALEVIA.Model.Engageinfo();
            // engageaid and areatypeid set P_ID and Area_ID only when posted non-empty, and
            // otherwise those properties keep the model's defaults. A non-numeric value makes
            // Convert.ToInt32 throw.
            if (XYRequest.GetFormString("engageaid") != "")
            {
                myaccount.P_ID = Convert.ToInt32(XYRequest.GetFormString("engageaid"));
            }
            myaccount.EI_Job = XYRequest.GetFormString("EI_Job");
            myaccount.EI_Branch = XYRequest.GetFormString("EI_Branch");
            try
            {
                // An unparsable or missing end date falls back to the current time instead of
                // failing the save.
                myaccount.EI_EndDate = Convert.ToDateTime(XYRequest.GetFormString("EI_EndDate"));
            }
            catch
            {
                myaccount.EI_EndDate = System.DateTime.Now;
            }
            myaccount.EI_Type = XYRequest.GetFormString("EI_Type");
            if (XYRequest.GetFormString("areatypeid") != "")
            {
                myaccount.Area_ID = Convert.ToInt32(XYRequest.GetFormString("areatypeid"));
            }
            myaccount.EI_Request = XYRequest.GetFormString("EI_Request");
            myaccount.EI_Pay = XYRequest.GetFormString("EI_Pay");
            myaccount.EI_Eb = XYRequest.GetFormString("EI_Eb");
            myaccount.EI_Age = XYRequest.GetFormString("EI_Age");
            myaccount.EI_Sex = XYRequest.GetFormString("EI_Sex");
            myaccount.EI_Experience = XYRequest.GetFormString("EI_Experience");
            myaccount.EI_Nationality = XYRequest.GetFormString("EI_Nationality");
            // GetFormInt is given 1 as the default for the number of positions.
            myaccount.EI_Number = XYRequest.GetFormInt("EI_Number", 1);
            // Owner and key come from the session user and the query string, not from the form.
            myaccount.U_ID = userinfo.userid;
            myaccount.EI_ID = EI_ID;
            DRALEVIA.Business.Engageinfo userInfo = new DRALEVIA.Business.Engageinfo();
            int i = 0;
            i = userInfo.Update(myaccount);
            // A non-negative Update result is success; on failure ei is not reloaded.
            if (i >= 0)
            {
                pageinfo.PageError = 1;
                pageinfo.MsgboxText = "招聘信息修改成功，如要返回列表页面请点此处！";
                pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "user/engagelist." + config.Suffix + "\"> ";
                pageinfo.MsgboxURL = "" + config.WebURL + "user/engagelist." + config.Suffix + "";
                Getengage(EI_ID);
                return;
            }
            else
            {
                pageinfo.PageError = 1;
                pageinfo.MsgboxText = "招聘信息修改失败！";
                pageinfo.MsgboxURL = "" + config.WebURL + "user/engagelist." + config.Suffix + "";
            }
        }
    }
}
