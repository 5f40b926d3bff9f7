/*
 * Shows the resume page of the member whose user id arrives in the "id" query value. The id is
 * appended to pageinfo.OnLoadEvents as a GetResume call before any of the checks. The load stops
 * with a message box pointing back to the referrer in three cases: the id is not positive, no
 * individual exists for it, or that individual has no resume. Otherwise it loads the intended area
 * and builds the SEO text from the "job" template and the member's name.
 */
using System;
using DRALEVIA.Configuration;
using DRALEVIA.Template;
using DRALEVIA.Business;
using DRALEVIA.Model;
using DRALEVIA.Core;
using System.Web;

namespace DRALEVIA.Page.job
{
    public class resume : ForeBasePage
    {
        public ResumeInfo resumeInfo = new ResumeInfo();
        public AreaInfo ainfo = new AreaInfo();
        Resume rBLL = new Resume();
        Area areaBLL = new Area();
        IndividualInfo indInfo = new IndividualInfo();
        Individual indBLL = new Individual();
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            string currenturl = HttpContext.Current.Request.RawUrl;
            seo.Robots = true;
            long userid = MyConvert.GetInt64(XYRequest.GetQueryString("id"));
            // The raw id, even zero, is written into the client call as a quoted string.
            pageinfo.OnLoadEvents += "GetResume('" + userid + "');";
            if (userid <= 0)
            {
                GotoMsgBoxPage("信息不存在或已被删除！", 5, HttpContext.Current.Request.UrlReferrer + "");
                return;
            }

            indInfo = indBLL.GetItem(userid);
            if (indInfo == null)
            {
                GotoMsgBoxPage("信息不存在或已被删除！", 5, HttpContext.Current.Request.UrlReferrer + "");
                return;
            }

            resumeInfo = rBLL.GetItem(userid);
            if (resumeInfo == null)
            {
                GotoMsgBoxPage("尚未完善简历信息！", 5, HttpContext.Current.Request.UrlReferrer + "");
                return;
            }
            SEOInfo si = SEO.GetInfoPageSEO("job");


            // RE_Intentadd is converted to an int and used as the Area key; ainfo is the public
            // field the template reads.
            ainfo = areaBLL.GetItem(Convert.ToInt32(resumeInfo.RE_Intentadd));

            if (si != null && indInfo != null)
            {
                seo.Title = si.Title.Replace("{keyword}", indInfo.UI_Name + "的简历信息");
                seo.Description = si.Description.Replace("{keyword}", indInfo.UI_Name + "的简历信息");
                seo.Keywords = si.Keywords.Replace("{keyword}", indInfo.UI_Name + "的简历信息");
                if (si.IsMatch)
                {
                    seo.Title += "_" + indInfo.UI_Name + "的简历信息";
                    seo.Description += "_" + indInfo.UI_Name + "的简历信息";
                    // Keywords get a comma separator, while Title and Description get an
                    // underscore.
                    seo.Keywords += "," + indInfo.UI_Name + "的简历信息";
                }
            }

            if (seo.Title.Equals(""))
            {
                seo.Title = indInfo.UI_Name + "的简历信息";
            }
            // The breadcrumb is set as fixed HTML, independent of the SEO template.
            pageinfo.Navigation = "<a href='/'>首页</a> > <a href='/job/'>人才招聘</a> > 个人简历";

        }
    }
}
