/*
 * Shows one job posting in the member centre. On a GET with an ei_id query value, OnLoad converts
 * that value and loads the posting from XYV_Engageinfo into ei for the template. Otherwise ei
 * stays a new, empty Engageinfo.
 */
using System;
using System.Web;
using DRALEVIA.Template;
using DRALEVIA.Core;
using DRALEVIA.Configuration;
using DRALEVIA.Business;

namespace DRALEVIA.Page.user
{
    public class engageinfo : UserBasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = "详细招聘信息";
            pageinfo.OnLoadEvents = "inviteinfo();";
            if (!XYRequest.IsPost() && XYRequest.GetQueryString("ei_id") != "")
            {
                // Convert.ToInt32 throws for a value that is not a whole number within int range.
                Getengage(Convert.ToInt32(XYRequest.GetQueryString("ei_id")));
            }
        }
        public void Getengage(int EI_ID)
        {
            Engageinfo e = new Engageinfo();
            ei = e.GetItem(EI_ID, "XYV_Engageinfo");
        }
        protected DRALEVIA.Model.Engageinfo ei = new DRALEVIA.Model.Engageinfo();
        protected DRALEVIA.Model.UserInfo eu = new DRALEVIA.Model.UserInfo();
        protected DRALEVIA.Model.UserRegInfo ur = new DRALEVIA.Model.UserRegInfo();
        public string P_Name = "";
        public string C_Name = "";
        public static int P_ID;
        public string tephone = "";
        public string endtime = "";
        public string fax = "";
    }
}
