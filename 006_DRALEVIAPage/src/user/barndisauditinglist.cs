/*
 * Member-centre page that lists the logged-in member's brand entries still awaiting review, with a
 * count for each review state and a keyword filter. A POST carrying the delete button value
 * removes the checked brands that belong to the member, along with their image attachments, and
 * shows a result message. Every request then runs BindData, which reads the paging and keyword,
 * counts the entries in each state, and loads one page of pending entries.
 */
namespace DRALEVIA.Page.user
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Web;
    using DRALEVIA.Business;
    using DRALEVIA.Core;
    using DRALEVIA.Model;
    using DRALEVIA.Template;

    public class barndisauditinglist : UserBasePage
    {
        /// <summary>
        /// Current page of pending brand rows; null until BindData runs.
        /// </summary>
        public DataTable infolist;
        protected string key = "";
        /// <summary>
        /// These counts follow AuditingState: 1 for auditedcount, null for auditingcount and 0 for
        /// notauditedcount.
        /// </summary>
        public int auditedcount;
        public int notauditedcount;
        public int auditingcount;
        public int summessage;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.pageinfo.OnLoadEvents = "businessinfo();";
            this.pageinfo.PageTitle = "品牌信息管理";
            string msgboxText = "";
            if (XYRequest.IsPost() && (XYRequest.GetFormString("barnd") == "删除"))
            {
                Brand brand = new Brand();
                // Only ids the member owns are kept, so a posted list "5,abc,9", where only brand
                // 5 is owned, becomes "5".
                string strIDS = this.GetUserBrandIds(XYRequest.GetFormString("sd_id"));
                if (strIDS.ToString() != "")
                {
                    // Attachments are deleted before the brands themselves.
                    new Attachment().Delete(strIDS, AttachmentItem.Brand, UploadFileType.Image);
                    int sEmpty = brand.Delete(strIDS);
                    // Any return of zero or more from Delete counts as success, including zero.
                    if (sEmpty >= 0)
                    {
                        msgboxText = "删除成功！";
                    }
                    else
                    {
                        msgboxText = "删除失败！";
                    }
                    // key is still empty at this point, because InitParam runs later inside
                    // BindData, so this link carries an empty key.
                    base.GotoMsgBoxPage(msgboxText, this.config.WebURL + "user/barndisauditinglist." + this.config.Suffix + "?key=" + DRALEVIA.Core.Utils.JSEscape(this.key));
                }
            }
            this.BindData();
        }

        private string GetUserBrandIds(string ids)
        {
            List<string> list = new List<string>();
            foreach (string part in ids.Split(new char[] { ',' }))
            {
                // Each id is checked with its own row-count query against XYV_Brand, limited to
                // the member's U_ID.
                long id = MyConvert.GetInt64(part.Trim());
                if ((id > 0L) && (Function.GetRows(" XYV_Brand ", "B_ID", " where B_ID=" + id + " and U_ID=" + this.userinfo.userid) > 0))
                {
                    list.Add(id.ToString());
                }
            }
            return string.Join(",", list.ToArray());
        }

        private void InitParam()
        {
            if (XYRequest.IsPost())
            {
                this.key = XYRequest.GetFormString("key").Trim();
                // A posted search restarts at page 1; paging links carry the key JS-escaped in the
                // query string, and it is unescaped below.
                this.pageinfo.PageIndex = 1;
            }
            else
            {
                this.pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
                this.key = DRALEVIA.Core.Utils.JSunescape(XYRequest.GetQueryString("key")).Trim();
            }
            this.pageinfo.PageSize = 20;
        }

        public void BindData()
        {
            this.InitParam();
            this.auditedcount = Function.GetRows(" XYV_Brand ", "B_ID", " where AuditingState=1 and U_ID=" + this.userinfo.userid);
            this.auditingcount = Function.GetRows(" XYV_Brand ", "B_ID", " where AuditingState is null and U_ID=" + this.userinfo.userid);
            this.notauditedcount = Function.GetRows(" XYV_Brand ", "B_ID", " where AuditingState=0 and U_ID=" + this.userinfo.userid);
            string condition = " where AuditingState is null and U_ID=" + this.userinfo.userid;
            if ("" != this.key)
            {
                // Single quotes in the key are doubled before it goes into the LIKE pattern.
                condition = condition + " and B_Type like '%" + this.key.Replace("'", "''") + "%'";
            }
            // TotalRecord uses the same condition as the page query, so the pager matches the
            // filtered list.
            this.pageinfo.TotalRecord = Function.GetRows(" XYV_Brand ", "B_ID", condition);
            this.SetPagination(this.pageinfo.PageIndex, this.config.WebURL + "user/barndisauditinglist." + this.config.Suffix + "?key=" + DRALEVIA.Core.Utils.JSEscape(this.key), this.pageinfo.TotalRecord, this.pageinfo.PageSize);
            this.infolist = Function.GetPages(this.pageinfo.PageSize, this.pageinfo.PageIndex, condition, " order by addtime desc ", " XYV_Brand ", "*", " B_ID ");
        }
    }
}
