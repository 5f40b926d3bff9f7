/*
 * Shows and saves the signed-in member's resume. On GET it loads the stored ResumeInfo through
 * Resume.GetItem and copies its fields into public strings for the template. It also looks up the
 * full name of the intended area and queues a Loadresume script call with those values. On POST it
 * skips loading and calls Update. Update fills the fresh Re object from form fields, requires the
 * Gyear field to parse as a date, and writes through Resume.Update. Either outcome is shown in a
 * message box that refreshes back to this page after 2 seconds.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

using DRALEVIA.Template;
using DRALEVIA.Core;
using DRALEVIA.Business;
using DRALEVIA.Model;

namespace DRALEVIA.Page.person
{
    public class resume : PersonBasePage
    {
        protected ResumeInfo Re = new ResumeInfo();
        public string school = "";
        public string Speciality = "";
        public string ProveType = "";
        public string ui_name = "";
        public string Gyear = "";
        public string Gmonth = "";
        public string Gday = "";
        
        public string Experience = "";
        public string Intentjob = "";
        public string Intentpay = "";
        public string JobYear = "";
        public string ResumeInfo = "";
        public string Schoolage = "";

        public string Intentadd = "";
        public string AreaID = "";

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = "个人简历";
            if (!XYRequest.IsPost())
            {
                Resume r = new Resume ();

               Re = r.GetItem(userinfo.userid);

               // With no stored resume, every field stays empty and no Loadresume call is queued.
               if (Re != null)
			   { 
                school = Re.RE_School;
                Gyear = Re.RE_Gyear.ToString ();

                Experience = Re.RE_Experience;
                Intentjob = Re.RE_Intentjob;
                Intentpay = Re.RE_Intentpay;
                JobYear = Re.RE_JobYear.ToString ();
                ResumeInfo = Re.RE_Resume;
                Schoolage = Re.RE_Schoolage.ToString ();
                Speciality = Re.RE_Speciality;
                // Replaces the Gyear value set a few lines above with the short date form, which
                // is what Loadresume receives.
                Gyear = Re.RE_Gyear.ToShortDateString();

                Area area = new Area();
                int areaid;
                // RE_Intentadd holds an area id as text. If it is not an integer or no area is
                // found, Intentadd stays empty while AreaID keeps the raw value.
                AreaInfo areaInfo = int.TryParse(Re.RE_Intentadd, out areaid) ? area.GetItem(areaid) : null;

                Intentadd = areaInfo != null ? areaInfo.FullName : "";
                AreaID = Re.RE_Intentadd;
                pageinfo.OnLoadEvents += " Loadresume('" + Gyear + "','" + Schoolage + "','" + JobYear + "','" + Intentadd + "','" + Re.RE_Intentadd + "')";
			   }
            }
            else
            {
                Update(userinfo.userid);
            }

        }

        public void Update(long U_ID)
        {

            // On POST, Re is the new ResumeInfo created with the page, so only the fields set
            // below carry form values into Resume.Update.
            Re.U_ID = U_ID;
            Re.RE_Experience = XYRequest.GetFormString("Experience");
            DateTime gyear;
            // A Gyear value that DateTime.TryParse rejects stops the save before any database call
            // and shows the failure message.
            if (!DateTime.TryParse(XYRequest.GetFormString("Gyear"), out gyear))
            {
                pageinfo.PageError = 1;
                pageinfo.MsgboxText = "修改失败，<a href=\"" + config.WebURL + "person/resume." + config.Suffix + "\">2秒钟自动跳转如果没有跳转请点此处！</a>";
                pageinfo.Meta += "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "person/resume." + config.Suffix + "\"> ";
                return;
            }
            Re.RE_Gyear  = gyear;
            Re.RE_Intentadd = XYRequest.GetFormString("areatypeid");
            Re.RE_Intentjob = XYRequest.GetFormString("Intentjob");
            Re.RE_Intentpay = XYRequest.GetFormString("Intentpay").ToString();
            Re.RE_JobYear = XYRequest.GetFormString("JobYear");
            Re.RE_Resume = XYRequest.GetFormString("txtResume");
            Re.RE_School = XYRequest.GetFormString("schoolname");
            Re.RE_Schoolage = XYRequest.GetFormString("Schoolage");
            Re.RE_Speciality = XYRequest.GetFormString("Speciality");
            
            Resume r = new Resume();

            Int32 tmpret = r.Update(Re);

            // Only a positive return counts as saved; zero or negative shows the same failure text
            // as a bad date.
            if (tmpret > 0)
            {
                pageinfo.PageError = 1;
                pageinfo.MsgboxText = "修改成功，<a href=\"" + config.WebURL + "person/resume." + config.Suffix + "\">2秒钟自动跳转如果没有跳转请点此处！</a>";
                pageinfo.Meta += "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "person/resume." + config.Suffix + "\"> ";
            }
            else
            {
                pageinfo.PageError = 1;
                pageinfo.MsgboxText = "修改失败，<a href=\"" + config.WebURL + "person/resume." + config.Suffix + "\">2秒钟自动跳转如果没有跳转请点此处！</a>";
                pageinfo.Meta += "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "person/resume." + config.Suffix + "\"> ";
            }
        }
    }
}
