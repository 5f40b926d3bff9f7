/*
 * Lets a logged-in user view and save edits to one of their own brand records, chosen by the B_ID
 * query value. On load, the page sets its title, tab and client script, runs the attachment upload
 * handler, then branches. A GET loads the brand for display, and a POST goes to editBarnd to save
 * the form. Both branches re-read the record and send the user to a message page if it is missing
 * or owned by someone else. After a save, the record's auditing state follows the site setting.
 */
using System;
using System.Data;
using System.Web;

using DRALEVIA.Configuration;
using DRALEVIA.Business;
using DRALEVIA.Model;
using DRALEVIA.Core;


namespace DRALEVIA.Page.user
{
    public partial class brandupdate : UserBasePage
    {
        public string type = "";
        public string remark = "";
        public string time = "";
        public string At_ID = "";
        public string At_IDs = "";
        public string ptname = "";
        public string ptid = "";
        /// <summary>
        /// Starts as an empty object, so the page has something to bind when no B_ID is given.
        /// </summary>
        protected DRALEVIA.Model.BrandInfo brandinfo = new DRALEVIA.Model.BrandInfo();
        /// <summary>
        /// 页面初始化事件
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            //基类OnLoad
            base.OnLoad(e);
            pageinfo.PageTitle = "修改品牌信息";
            pageinfo.TabName = "u_Barnd";
            pageinfo.OnLoadEvents = "businessinfo();";
            // Links any uploaded logo or picture to the brand being edited.
            long infoid = MyConvert.GetInt64(XYRequest.GetQueryString("B_ID"));
            // This runs on every request, before the view branch or the save branch, whose message
            // box ends the request.
            Upload.UploadManage.Upload(this, AttachmentItem.产品图片公司LOGO, 3, false, infoid);
            if (!XYRequest.IsPost())
            {
                if (XYRequest.GetQueryString("B_ID").ToString() != "")
                {
                    //获取品牌信息
                    Brand barnd = new Brand();
                    brandinfo = barnd.GetItem(Convert.ToInt32(XYRequest.GetQueryString("B_ID").ToString()));

                    // Ownership check: a brand owned by another user is reported as missing.
                    if (brandinfo == null || brandinfo.UserID != userinfo.userid)
                    {
                        GotoMsgBoxPage("信息不存在或已经删除！");
                    }
                }
            }
            else
            {
                editBarnd();
            }
        }
        //信息修改
        private void editBarnd()
        {
            // With no B_ID, a post saves nothing and the page renders normally.
            if (XYRequest.GetQueryString("B_ID").ToString() != "")
            {
                BrandInfo barnd = new BrandInfo();
                Brand brand = new Brand();
                // Ownership is checked again on save, since the GET check does not carry over to
                // the post.
                BrandInfo current = brand.GetItem(Convert.ToInt64(XYRequest.GetQueryString("B_ID").ToString()));
                if (current == null || current.UserID != userinfo.userid)
                {
                    GotoMsgBoxPage("信息不存在或已经删除！");
                    return;
                }
                // The owner comes from the session, never from the form.
                barnd.UserID = userinfo.userid;
                barnd.InfoID = Convert.ToInt64(XYRequest.GetQueryString("B_ID").ToString());
                barnd.Title = XYRequest.GetFormString("txtname");
                barnd.InfoContent = Utils.RemoveHTMLForEditor(XYRequest.GetFormString("txtsm"));
                barnd.SortID = Convert.ToInt64(XYRequest.GetFormString("supplyid").ToString());

                int back = 0;
                back = brand.Update(barnd);
                // Any non-negative result, including zero, counts as success.
                if (back >= 0)
                {
                    DRALEVIA.Business.Auditing auditing = new DRALEVIA.Business.Auditing();
                    // When this setting is on, an edited record goes back into review; otherwise
                    // it is marked as needing none.
                    if (webInfo.EditInfoAuditingType)
                    {
                        auditing.UpdatesAuditing(Convert.ToInt32(XYRequest.GetQueryString("B_ID")), "u_Barnd", AuditingState.审核中);
                    }
                    else
                    {
                        auditing.UpdatesAuditing(Convert.ToInt32(XYRequest.GetQueryString("B_ID")), "u_Barnd", AuditingState.无须审核);
                    }
                    GotoMsgBoxPage("修改成功!", config.WebURL + "user/brandlist." + config.Suffix);
                }
                else
                {
                    GotoMsgBoxPage("修改失败!", config.WebURL + "user/brandlist." + config.Suffix);
                }
            }
        }
    }
}
