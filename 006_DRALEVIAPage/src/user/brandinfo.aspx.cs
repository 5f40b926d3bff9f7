/*
 * Fills the brand edit page on a GET request. The brand named by B_ID supplies the title, content,
 * publish date and sort id, and its audit record supplies the status, reason and advice. The sort
 * id is resolved to a product type name and id, and the brand's attachments supply the image
 * paths.
 */
using System;
using System.Data;
using DRALEVIA.Business;
using DRALEVIA.Configuration;
using DRALEVIA.Core;
using DRALEVIA.Model;
using DRALEVIA.Label;
using DRALEVIA.Template;
using DRALEVIA.Page;

namespace DRALEVIA.Page.user
{
	/// <summary>
	/// brandinfo 的摘要说明。
	/// </summary>
	public class brandinfo : UserBasePage
	{
        public string type = "";
        public string remark = "";
        public string time = "";
        public string At_ID = "";
        public string At_IDs = "";
        public string ptname = "";
        public string ptid="";
        public string shenhe = "";
        public string tuijian = "";
		public string A_IsAudited = "";
		
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			pageinfo.PageTitle="修改品牌信息";
			
			pageinfo.TabName="u_Barnd";
			pageinfo.OnLoadEvents="businessinfo();";

			if(!XYRequest.IsPost())
			{
				if(XYRequest.GetQueryString("B_ID").ToString() != "")
				{
                    Brand bd = new Brand();

                    // Stays 0 when the brand is not found, and the product type lookup below still
                    // runs with that id.
                    long ptid_ = 0;

					Model.BrandInfo md =bd.GetItem(Convert.ToInt32(XYRequest.GetQueryString("B_ID").ToString()));

                    if (md != null)
                    {
                        this.type = md.Title;
                        this.remark = md.InfoContent;
                        this.time = md.PublishTime.ToShortDateString();
                        ptid_= md.SortID;

						// Audit records are looked up by the brand's InfoID together with the tab
						// name u_Barnd.
						DRALEVIA.Model.AuditingInfo au = new DRALEVIA.Business.Auditing().GetItem(md.InfoID.ToString(),"u_Barnd");
						if(au!=null)
						{
							A_IsAudited = au.A_IsAudited.ToString();
							this.shenhe = au.A_Reason;
							this.tuijian = au.A_Advice;
						}
                    }
					DRALEVIA.Business.ProductType bll_pt = new ProductType();
					DRALEVIA.Model.ProductTypeInfo md_pt = new ProductTypeInfo();

					md_pt = bll_pt.GetItem(ptid_);

					this.ptname = md_pt.PT_Name;
					this.ptid=md_pt.PT_ID.ToString();
				}


				Attachment attachment = new Attachment();

				DataTable dt =attachment.GetDataTable(MyConvert.GetInt64(XYRequest.GetQueryString("B_ID")),AttachmentItem.Brand,UploadFileType.Unknown);
				// Rows with At_Index 1 go to At_ID and all others go to At_IDs. When several rows
				// are of the same kind, the last one wins.
				for(int i =0;i<dt.Rows.Count;i++)
				{
					//1为新产品图标
					if(Convert.ToInt32(dt.Rows[i]["At_Index"].ToString())==1)
					{
						this.At_ID = dt.Rows[i]["At_Path"].ToString();
					}else
					{
						this.At_IDs = dt.Rows[i]["At_Path"].ToString();
					}

				}
			}
		}

	}
}
