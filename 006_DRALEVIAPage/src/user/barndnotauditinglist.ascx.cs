/*
 * Shows the logged-in member's brand entries whose audit flag is 0, along with counts of approved,
 * pending and not-approved brands. A POST whose barnd button reads 删除 removes the posted brand and
 * its images, then redirects through a message box. Every request then runs BindData, which reads
 * the search key and page and pages rows from XYV_Barnd.
 */
using System;
using System.Data;
using DRALEVIA.Configuration;
using DRALEVIA.Core;
using DRALEVIA.Business;

namespace DRALEVIA.Page.user
{
    /// <summary>
    /// 页面：发布信息管理列表。
    /// </summary>
    public class barndnotauditinglist : UserBasePage
    {
        public DataTable infolist;
        public int auditedcount;
        public int notauditedcount;
        public int auditingcount;
        public int summessage;

        protected override void OnLoad(EventArgs e)
        {
           
            base.OnLoad(e);

            pageinfo.OnLoadEvents = "businessinfo();";
            pageinfo.PageTitle = "品牌信息管理";
            string infostr = "";
            ///删除信息处理
            if (XYRequest.IsPost())
            {
                if (XYRequest.GetFormString("barnd") == "删除")
                {
                    Brand brand = new Brand();
                    string id = XYRequest.GetFormString("sd_id");
                    if (id.ToString() != "")
                    {
                        Attachment at = new Attachment();
                        // The brand's image attachments are removed first, then the brand row
                        // itself.
                        at.Delete(id, DRALEVIA.Model.AttachmentItem.Barnd, DRALEVIA.Model.UploadFileType.Image);
                        int i = brand.Delete(id);

                        // Any non-negative result from Delete counts as success.
                        if (i >= 0)
                        {
                            infostr = "删除成功！";
                        }
                        else
                        {
                            infostr = "删除失败！";
                        }

                        GotoMsgBoxPage(infostr, config.WebURL + "user/barndnotauditinglist." + config.Suffix + "?key=" + Core.Utils.JSEscape(key));
                    }
                }
            }

            BindData();
        }

        protected string key = "";

        /// <summary>
        /// A POST restarts at page 1 and takes the key from the form. A GET takes the page index
        /// and the escaped key from the query string, which is where the pager links put them. The
        /// page size is fixed at 20.
        /// </summary>
        private void InitParam()
        {
            if (XYRequest.IsPost())
            {
                key = XYRequest.GetFormString("key").Trim();
                pageinfo.PageIndex = 1;
            }
            else
            {
                pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
                key = Core.Utils.JSunescape(XYRequest.GetQueryString("key")).Trim();
            }
            pageinfo.PageSize = 20;
        }
        /// <summary>
        /// 绑定数据。
        /// </summary>
        public void BindData()
        {
            InitParam();
            // The counters split on A_IsAudited: 1 means approved, null means pending and 0 means
            // not approved. The list below shows only the 0 group.
            auditedcount = Function.GetRows(" XYV_Barnd ", "B_ID", " where A_IsAudited=1 and U_ID=" + userinfo.userid);
            auditingcount = Function.GetRows(" XYV_Barnd ", "B_ID", " where A_IsAudited is null and U_ID=" + userinfo.userid);
            notauditedcount = Function.GetRows(" XYV_Barnd ", "B_ID", " where A_IsAudited=0 and U_ID=" + userinfo.userid);
           
            string sqlStr = " where A_IsAudited=0   and  U_ID=" + userinfo.userid;
            if ("" != key)
            {
                // Quotes are doubled for the SQL literal, so a key of O'Neil becomes O''Neil and
                // matches any B_Type that contains that text.
                sqlStr += " and B_Type like '%" + key.Replace("'", "''") + "%'";
            }
            pageinfo.TotalRecord = Function.GetRows(" XYV_Barnd ", "B_ID", sqlStr);
            // The key is escaped into the pager links so that later pages keep the same filter.
            SetPagination(pageinfo.PageIndex, "" + config.WebURL + "user/barndnotauditinglist." + config.Suffix + "?key=" + Core.Utils.JSEscape(key), pageinfo.TotalRecord, pageinfo.PageSize);
            infolist = Function.GetPages(pageinfo.PageSize, pageinfo.PageIndex, sqlStr, " order by addtime desc ", " XYV_Barnd ", "*", " B_ID ");
        }
    }
}
