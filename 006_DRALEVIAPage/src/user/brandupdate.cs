/*
 * Edits one brand record owned by the signed-in member, chosen by the B_ID query value. A first
 * request loads the record into brandinfo for the form, after checking that it exists and belongs
 * to the member. A post goes to editBarnd, which repeats that check, saves the form values and
 * resets the record's audit state. Attachment handling through UploadManage.Upload follows either
 * branch and uses the same B_ID.
 */
using System;
using System.Data;
using System.Web;
using DRALEVIA.Page;
using DRALEVIA.Page.Upload;
using DRALEVIA.Business;
using DRALEVIA.Model;
using DRALEVIA.Core;
using DRALEVIA.Template;

namespace DRALEVIA.Page.user
{
    public class brandupdate : UserBasePage
    {
        #region 说明变量

        public string type = "";
        public string remark = "";
        public string time = "";
        public string At_ID = "";
		public string At_IDs = "";
		public string ptname="";
		public string ptid="";
        protected BrandInfo brandinfo = new BrandInfo();
        #endregion
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = "修改品牌信息";
            pageinfo.TabName = "u_Barnd";
            pageinfo.OnLoadEvents = "businessinfo();";
			// Read once here for the upload call; each branch parses B_ID again on its own.
			long supplyID = MyConvert.GetInt64(XYRequest.GetQueryString("B_ID"));
			 
            if (!(XYRequest.IsPost()))
            {
                if (XYRequest.GetQueryString("B_ID").ToString() != "")
                {
                    Brand Bar = new Brand();
                    this.brandinfo = Bar.GetItem(System.Convert.ToInt32(XYRequest.GetQueryString("B_ID").ToString()));
                    if (this.brandinfo == null || this.brandinfo.UserID != userinfo.userid)
                    {
                        this.GotoMsgBoxPage("信息不存在或已经删除！");
                    }
                }
            }
            else
            {
                editBarnd();
            }
			// Reached on both kinds of request once the branch above returns, with the brand id as
			// the record that owns the attachments.
			UploadManage.Upload(this,AttachmentItem.Brand,3,false,supplyID);

        }

        private void editBarnd() 
        {
            
            if (XYRequest.GetQueryString("B_ID").ToString() != "")
            {
                BrandInfo Barinfo = new BrandInfo();
                Brand Bar = new Brand();
                BrandInfo oldinfo = Bar.GetItem(System.Convert.ToInt32(XYRequest.GetQueryString("B_ID").ToString()));
                // The stored record is fetched again on a post, so a B_ID that names another
                // member's brand, or no brand, is refused before any update.
                if (oldinfo == null || oldinfo.UserID != userinfo.userid)
                {
                    GotoMsgBoxPage("信息不存在或已经删除！");
                    return;
                }
               
                // The owner comes from the session, not the form, so the saved record keeps this
                // member as its owner.
                Barinfo.UserID= userinfo.userid;
                Barinfo.InfoID=System.Convert.ToInt64(XYRequest.GetQueryString("B_ID").ToString());
                Barinfo.Title=XYRequest.GetFormString("txtname");
                Barinfo.InfoContent=Utils.RemoveHTMLForEditor(XYRequest.GetFormString("txtsm"));
                // The sort value is taken from the supplyid form field.
                Barinfo.SortID= System.Convert.ToInt64(XYRequest.GetFormString("supplyid").ToString());
				
           
                int result = 0;
                result = Bar.Update(Barinfo);
                if (result >= 0)
                {
                    Auditing Audit = new Auditing();

                    // When edits need review, the record goes back to NoAudited; otherwise it is
                    // marked Audited straight away.
                    if (webInfo.EditInfoAuditingType == true)
                    {
                        Audit.UpdatesAuditing(System.Convert.ToInt32(XYRequest.GetQueryString("B_ID")), "u_Barnd", AuditingState.NoAudited);
						
                    }
                    else
                    {
                        Audit.UpdatesAuditing(System.Convert.ToInt32(XYRequest.GetQueryString("B_ID")), "u_Barnd", AuditingState.Audited);
                    }
                    GotoMsgBoxPage("修改成功!", config.WebURL + "user/brandlist." + config.Suffix + "");
                }
                else
                {
                    GotoMsgBoxPage("修改失败!", config.WebURL + "user/brandlist." + config.Suffix + "");
                }
            }
        }
    }
}
