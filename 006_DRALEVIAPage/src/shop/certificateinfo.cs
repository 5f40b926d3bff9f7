/*
 * On non-post requests with an id in the query, it looks up that user's business-licence
 * attachment and sets imgurl to the image's server prefix plus stored path. If nothing is found,
 * imgurl falls back to the raw id string.
 */
using System;
using DRALEVIA.Page;
using DRALEVIA.Core;
using DRALEVIA.Label;
using DRALEVIA.Business;
using System.Data;
using DRALEVIA.Configuration;
using DRALEVIA.Model;

namespace DRALEVIA.Page.shop
{
    public class certificateinfo: ShopBasePage
    {
        public string imgurl = "";
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!pageinfo.IsPost)
            {
                if (XYRequest.GetQueryString("id") != "")
                {
                    // long.Parse throws when the id is not a number.
                    DataTable dt = new Attachment().GetDataTable(long.Parse(XYRequest.GetQueryString("id")), AttachmentItem.User, UploadFileType.BusinessLicense);
                    if (dt.Rows.Count > 0)
                    {
                        imgurl = dt.Rows[0]["S_URL"].ToString() + dt.Rows[0]["At_Path"].ToString();
                    }
                    else
                    {
                        imgurl = XYRequest.GetQueryString("id");
                    }
                }
            }
        }
    }
}
