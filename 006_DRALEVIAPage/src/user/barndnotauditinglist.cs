/*
 * Manages the current user's brand entries that have AuditingState 0, 20 per page, with an
 * optional B_Type keyword filter. On a postback whose barnd value is 删除, the posted ids are first
 * passed through OwnIds, then their brand images and brand rows are deleted and a message page is
 * shown. BindData runs at the end of every load; it calls InitParam to read the keyword and page,
 * counts the user's brands in each auditing state, and loads the current page.
 */
using System;
using System.Data;
using System.Web;
using DRALEVIA.Business;
using DRALEVIA.Core;
using DRALEVIA.Model;
using DRALEVIA.Page.Upload;


namespace DRALEVIA.Page.user
{
	/// <summary>
	/// 品牌列表
	/// </summary>
    public class barndnotauditinglist : UserBasePage
    {
        /// <summary>
        /// Filled by InitParam: from the form on postback, or from the JS-escaped query string
        /// otherwise.
        /// </summary>
        protected string key = "";
        public DataTable infolist;
        /// <summary>
        /// The per-state counts cover all of the user's brands and ignore the keyword filter.
        /// </summary>
        public int auditedcount;
        public int notauditedcount;
        public int auditingcount;
        public int summessage;
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="e">参数</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.OnLoadEvents = "businessinfo();";
            pageinfo.PageTitle = "品牌信息管理";
            string tipstring = "";
            if (XYRequest.IsPost())
            {
                if (XYRequest.GetFormString("barnd") == "删除")
                {
                    DRALEVIA.Business.Brand products = new DRALEVIA.Business.Brand();
                    string sd_id = XYRequest.GetFormString("sd_id");
                    // The posted id list passes through OwnIds against XYV_Brand.B_ID before
                    // anything is deleted. An empty result skips deletion entirely.
                    sd_id = OwnIds(sd_id, "XYV_Brand", "B_ID");
                    if (sd_id.ToString() != "")
                    {
                        //Delect Brand Image Tree
                        DRALEVIA.Business.Attachment ac = new DRALEVIA.Business.Attachment();
                        // Image attachments are deleted before the brand rows. A Delete result of
                        // zero or more counts as success.
                        ac.Delete(sd_id, AttachmentItem.Brand, UploadFileType.Img);
                        int result = products.Delete(sd_id);
                        if (result >= 0)
                        {
                            tipstring = "删除成功！";
                        }
                        else
                        {
                            tipstring = "删除失败！";
                        }

                        this.GotoMsgBoxPage(tipstring, "" + config.WebURL + "user/barndnotauditinglist." + config.Suffix + "?key=" + DRALEVIA.Core.Utils.JSEscape(key) + "");

                    }
                }
            }
            // BindData runs on every load, including after a deletion.
            this.BindData();
        }

        private void InitParam()
        {
            if (XYRequest.IsPost())
            {
                key = XYRequest.GetFormString("key").Trim();
                
                // A posted search always restarts at page 1.
                this.pageinfo.PageIndex = 1;
            }
            else
            {
                this.pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
                // The query value is JS-unescaped here, matching the JSEscape used when the pager
                // links are built.
                key = DRALEVIA.Core.Utils.JSunescape(XYRequest.GetQueryString("key")).Trim();
               
            }
            this.pageinfo.PageSize = 20;
        }

        #region 方法集
        /// <summary>
        /// 获取信息列表
        /// </summary>
        public void BindData()
        {
            this.InitParam();
            auditedcount = DRALEVIA.Core.Function.GetRows(" XYV_Brand ", "B_ID", " where AuditingState=1 and U_ID=" + this.userinfo.userid + "");
            // A null AuditingState is counted separately from 0 and 1.
            auditingcount = DRALEVIA.Core.Function.GetRows(" XYV_Brand ", "B_ID", " where AuditingState is null and U_ID=" + this.userinfo.userid + "");
            notauditedcount = DRALEVIA.Core.Function.GetRows(" XYV_Brand ", "B_ID", " where AuditingState=0 and U_ID=" + this.userinfo.userid + "");
            string where = " where AuditingState=0   and  U_ID=" + this.userinfo.userid + "";
            // The keyword filter is a LIKE on B_Type, with single quotes doubled.
            if ("" != key)
            {
                where = where + " and B_Type like '%" + key.Replace("'", "''") + "%'";
            }
            // The total count uses the same where clause as the page fetch, so the pager matches
            // the listed rows.
            this.pageinfo.TotalRecord = DRALEVIA.Core.Function.GetRows(" XYV_Brand ", "B_ID", where);
            this.SetPagination(this.pageinfo.PageIndex, "" + config.WebURL + "user/barndnotauditinglist." + config.Suffix + "?key=" + DRALEVIA.Core.Utils.JSEscape(key) + "", this.pageinfo.TotalRecord, this.pageinfo.PageSize);
            // The page of rows is fetched newest first by addtime.
            infolist =
                DRALEVIA.Core.Function.GetPages(this.pageinfo.PageSize, this.pageinfo.PageIndex, where, " order by addtime desc ", " XYV_Brand ", "*", " B_ID ");

        }
        #endregion
    }
}
