/*
 * Shows one job posting from a shop's member and takes applications to it. On GET, OnLoad needs an
 * id and a shop. It loads the posting, filters its Request text by the shop's grade, fills SEO
 * from the "job" template, and sets a click-count script and the apply flag. A POST calls Apply,
 * which checks the member, shop and posting again before inserting an application. GetOtherJob
 * lists the same shop's other audited postings.
 */
using System;
using DRALEVIA.Page;
using DRALEVIA.Core;
using DRALEVIA.Label;
using DRALEVIA.Business;
using System.Data;
using DRALEVIA.Template;
using DRALEVIA.Configuration;
using DRALEVIA.Model;

namespace DRALEVIA.Page.shop
{
    public class job : ShopBasePage
    {
        /// <summary>
        /// Stays an empty model when no id or shop is given; otherwise it is replaced by the loaded
        /// posting.
        /// </summary>
        public DRALEVIA.Model.Engageinfo jobinfo = new DRALEVIA.Model.Engageinfo();
        public DataTable listinfo = new DataTable();
        /// <summary>Whether the apply button shows (a personal member is logged in).</summary>
        public bool canapply;
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            #region 初始化控件参数
            // infotype is set before the GET/POST split and is used in the click-count script.
            infotype = "job";
            if (!pageinfo.IsPost)
            {
                // Without an id or a shop, nothing is loaded and no error message is shown.
                if (XYRequest.GetQueryString("id") != "" && shopuserinfo != null)
                {
                    long jobId = XYRequest.GetQueryInt64("id");
                    if (jobId <= 0)
                    {
                        GotoMsgBoxPage("信息不存在或已经被删除！");
                        return;
                    }
                    jobinfo = new DRALEVIA.Business.Engageinfo().GetItem(jobId);
                    if (jobinfo == null)
                    {
                        GotoMsgBoxPage("信息不存在或已经被删除！");
                        return;
                    }
                    // The Request text goes through LeachKeyWord with the shop owner's gradeid
                    // before it is displayed.
                    jobinfo.Request = FiltrateKeyWord.LeachKeyWord(shopuserinfo.gradeid, jobinfo.Request);
                    // 会员/企业职位内容页SEO优化
                    SEOInfo model = SEO.GetInfoPageSEO("job");
                    seo.Robots = true;
                    if (model != null)
                    {
                        // {keyword} is replaced by the job title in all three fields, so
                        // "{keyword} jobs" with title "Cook" gives "Cook jobs". IsMatch then
                        // appends "_" plus PostName to title and description and "," plus PostName
                        // to keywords.
                        seo.Title = model.Title.Replace("{keyword}", jobinfo.JobTitle);
                        seo.Description = model.Description.Replace("{keyword}", jobinfo.JobTitle);
                        seo.Keywords = model.Keywords.Replace("{keyword}", jobinfo.JobTitle);
                        if (model.IsMatch)
                        {
                            seo.Title += "_" + jobinfo.PostName;
                            seo.Description += "_" + jobinfo.PostName;
                            seo.Keywords += "," + jobinfo.PostName;
                        }
                    }
                    // With no template, or an empty template title, the job title is used as the
                    // page title.
                    if (seo.Title.Equals(""))
                    {
                        seo.Title = jobinfo.JobTitle;
                    }
                    // The script gets 'company', infotype, the job id and the shop's user id as
                    // quoted strings.
                    pageinfo.OnLoadEvents = "GetClickNum('company','"+infotype+"','"+jobId+"','"+shopuserinfo.userid+"');";
                    // userinfo is null for visitors, and usertype true excludes non-personal
                    // members; Apply enforces the same rule.
                    canapply = userinfo != null && !userinfo.usertype;
                }
            }
            else
            {
                Apply();
            }
            #endregion

        }
        /// <summary>
        /// A logged-in personal member applies for this posting (one u_JobResume row); a member without a
        /// résumé is asked to write one first.
        /// </summary>
        private void Apply()
        {
            if (userinfo == null || userinfo.usertype)
            {
                GotoMsgBoxPage("请以个人会员登录后应聘！", config.WebURL + "login." + config.Suffix);
                return;
            }
            // The job id is read from the query string, so the post must go back to the page's own
            // address.
            long jobId = XYRequest.GetQueryInt64("id");
            if (shopuserinfo == null || jobId <= 0 || new DRALEVIA.Business.Engageinfo().GetItem(jobId) == null)
            {
                GotoMsgBoxPage("信息不存在或已经被删除！");
                return;
            }
            Resume resume = new Resume();
            // The résumé is looked up by the member's user id; without one, nothing is inserted.
            if (resume.GetItem(userinfo.userid) == null)
            {
                GotoMsgBoxPage("您还没有填写简历，请先填写简历！", config.WebURL + "person/resume." + config.Suffix);
                return;
            }
            resume.Insert(userinfo.userid, jobId);
            GotoMsgBoxPage("应聘成功！", config.WebURL + "person/resumesend." + config.Suffix);
        }

        protected DataTable GetOtherJob()
        {
            string id = XYRequest.GetQueryString("id");
            string fileds="EI_ID,EI_Job,EI_HTMLPage";
            // Matches postings with AuditingState 1 and EI_Puach '1' from this shop's user,
            // leaving out the current id. shopuserinfo must be set here because it is
            // dereferenced.
            string filter = " AuditingState = 1 and  EI_Puach='1' and U_Id=" + shopuserinfo.userid + " and EI_ID <>" + MyConvert.GetInt64(id);
            string order = "EI_ID desc";
            DataTable dt = DRALEVIA.Business.Utils.ExecuteTable("XYV_Engageinfo", fileds , filter, order, 0);
            return dt;
        }

    }
}
