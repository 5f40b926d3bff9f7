/*
 * Works out the image address for the shop certificate page from the id query value, only on a
 * first, non-postback load. It looks up image attachments of the Sup_IAPEC item kind for that id
 * and leaves the address in imgurl for the template.
 */
using System;
using System.Data;
using DRALEVIA.Configuration;
using DRALEVIA.Core;
using DRALEVIA.Business;

namespace DRALEVIA.Page.shop
{
    /// <summary>
    /// 证书页面
    /// </summary>
    public class certificateinfo : ShopBasePage
    {
        /// <summary>
        /// 图片地址
        /// </summary>
        public string imgurl = "";
        /// <summary>
        /// 页面初始化事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!pageinfo.IsPost)
            {
                if (XYRequest.GetQueryString("id") != "")
                {
                    Attachment attbll = new Attachment();
                    DataTable dtable = attbll.GetDataTable(long.Parse(XYRequest.GetQueryString("id")), DRALEVIA.Model.AttachmentItem.Sup_IAPEC, DRALEVIA.Model.UploadFileType.Image);
                    if (dtable.Rows.Count > 0)
                    {
                        // Only the first row is used: its server base (S_URL) followed by its
                        // stored relative path (At_Path).
                        imgurl = dtable.Rows[0]["S_URL"].ToString() + dtable.Rows[0]["At_Path"].ToString();
                    }
                    else
                    {
                        // With no matching attachment, the raw id text itself becomes imgurl.
                        imgurl = XYRequest.GetQueryString("id");
                    }
                }
            }
        }
    }
}
