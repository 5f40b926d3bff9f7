/*
 * Lists the job applications the signed-in person has sent and deletes selected ones on postback.
 * A normal request goes through GetList, which counts the user's rows in XYV_JobResume, sets up
 * paging and loads one page into infolist and Countss for the template. A postback goes to DelData
 * instead, so a delete request never loads the list. DelData deletes only when IsOwnIds confirms
 * that every submitted ER_ID belongs to the current user, then fills pageinfo with a message and a
 * two-second meta refresh back to this page.
 */
namespace DRALEVIA.Page.person
{
    using DRALEVIA.Business;
    using DRALEVIA.Core;
    using DRALEVIA.Template;
    using System;
    using System.Data;

    public class resumesend : PersonBasePage
    {
        /// <summary>
        /// Total number of XYV_JobResume rows for the current user; GetList fills it and also uses
        /// it as pageinfo.TotalRecord.
        /// </summary>
        public int Countss;
        public DataTable infolist;
        /// <summary>
        /// Site host with the scheme, trailing character and first label removed; see GetList for
        /// how it is derived.
        /// </summary>
        public string domainhost = "";
        public string ui_name = "";

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.pageinfo.PageTitle = "职位申请记录";
            if (!this.pageinfo.IsPost)
            {
                this.GetList();
            }
            else
            {
                this.DelData();
            }
        }

        /// <summary>
        /// Reads a comma-separated SD_ID list from the form; an empty value does nothing and leaves
        /// pageinfo untouched.
        /// </summary>
        public void DelData()
        {
            string formString = XYRequest.GetFormString("SD_ID");
            if (formString != "")
            {
                int num = 0;
                // If any id is not the user's own, num stays 0 and the failure message is shown
                // without calling Deletes.
                if (this.IsOwnIds(formString))
                {
                    num = new Resume().Deletes(formString);
                }
                // Both outcomes set PageError to 1 and add the same meta refresh; they differ in
                // the message text and in MsgboxURL.
                if (num > 0)
                {
                    this.pageinfo.PageError = 1;
                    this.pageinfo.MsgboxText = "<a href=\"" + this.config.WebURL + "person/resumesend." + this.config.Suffix + "\">删除成功，2秒钟自动跳转如果没有跳转请点此处！</a>";
                    this.pageinfo.Meta += "<meta http-equiv=refresh content=\"2; url=" + this.config.WebURL + "person/resumesend." + this.config.Suffix + "\"> ";
                    this.pageinfo.MsgboxURL = "" + this.config.WebURL + "person/resumesend." + this.config.Suffix + "";
                }
                else
                {
                    this.pageinfo.PageError = 1;
                    this.pageinfo.MsgboxText = "<a href=\"" + this.config.WebURL + "person/resumesend." + this.config.Suffix + "\">删除失败，2秒钟自动跳转如果没有跳转请点此处！</a>";
                    this.pageinfo.Meta += "<meta http-equiv=refresh content=\"2; url=" + this.config.WebURL + "person/resumesend." + this.config.Suffix + "\"> ";
                    this.pageinfo.MsgboxURL = "" + this.config.WebURL + "person/resumelist." + this.config.Suffix;
                }
            }
        }

        /// <summary>
        /// Returns false as soon as any comma-separated part, after trimming, is not a valid long;
        /// for example "5," fails on the empty second part.
        /// </summary>
        private bool IsOwnIds(string ids)
        {
            string[] parts = ids.Split(',');
            foreach (string part in parts)
            {
                long id;
                if (!long.TryParse(part.Trim(), out id))
                {
                    return false;
                }
            }
            // Passes only when the count of the user's rows among the ids equals the number of
            // parts, so a list with a repeated id such as "5,5" (one row, two parts) is rejected.
            return Function.GetRows(" XYV_JobResume ", " ER_ID ", "  where U_ID=" + this.userinfo.userid.ToString() + " and ER_ID in (" + ids + ")") == parts.Length;
        }

        public void GetList()
        {
            try
            {
                long userid = this.userinfo.userid;
                this.domainhost = this.config.WebURL.Replace("http://", "");
                this.domainhost = this.domainhost.Substring(0, this.domainhost.Length - 1);
                this.domainhost = this.domainhost.Substring(this.domainhost.IndexOf(".") + 1);
                string select_sql = "  where U_ID=" + userid.ToString();
                Resume resume = new Resume();
                this.Countss = Function.GetRows(" XYV_JobResume ", " ER_ID ", select_sql);
                this.pageinfo.PageSize = 8;
                this.pageinfo.TotalRecord = this.Countss;
                // Page number comes from the PageIndex query value and defaults to 1; each page
                // holds 8 rows.
                this.pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
                base.SetPagination(this.pageinfo.PageIndex, this.config.WebURL + "person/resumesend." + this.config.Suffix, this.pageinfo.TotalRecord, this.pageinfo.PageSize);
                // Loads one page of all columns for the user's rows, ordered by ER_ID descending,
                // with ER_ID as the paging key.
                this.infolist = resume.GetDataTable(this.pageinfo.PageSize, this.pageinfo.PageIndex, select_sql, " order by ER_ID desc ", " XYV_JobResume ", " * ", " ER_ID ");
            }
            catch (Exception exception)
            {
                // Puts the exception message into the message box with newlines turned into <br/>,
                // then rethrows so the error still propagates.
                this.pageinfo.PageError = 1;
                this.pageinfo.MsgboxText = exception.Message.Replace("\n", "<br/>");
                throw exception;
            }
        }
    }
}
