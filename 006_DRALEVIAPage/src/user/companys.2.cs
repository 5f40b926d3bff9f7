/*
 * Lists companies from u_userinfo, 20 per page and newest u_id first, filtered by name keyword,
 * product type, company type and area taken from the request. When all four filters are empty, the
 * list is limited to the ids in the current user's UserData Companyids, or to u_id=0 if the user
 * has no UserData record. GetAreaName and GetUserTypeName turn the ids in each row into display
 * names with one lookup per call.
 */
using System;
using System.Data;
using DRALEVIA.Business;
using DRALEVIA.Core;
using DRALEVIA.Model;


namespace DRALEVIA.Page.user
{
	/// <summary>
	/// 公司信息页面
	/// </summary>
    public class companys : UserBasePage
    {
		#region 变量信息
		protected string key = "";
		protected string product = "";
		protected string companyid = "";
		protected string areatypeid = "";
        public DataTable infolist;
        #endregion

        #region 重写方法
        /// <summary>
        /// 页面初始化加载
        /// </summary>
        /// <param name="e">传递的参数</param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			this.Bind();
		}
        #endregion

        #region 方法集
		/// <summary>
		/// 绑定公司信息
		/// </summary>
		private void Bind()
		{
			product = XYRequest.GetString("product").Trim();
			key = XYRequest.GetString("key").Trim();
			companyid = XYRequest.GetString("companyid").Trim();
			areatypeid = XYRequest.GetString("areatypeid").Trim();
			DRALEVIA.Business.UserData  ud = new DRALEVIA.Business.UserData();
			DRALEVIA.Model.UserData d =  ud.GetItem(Convert.ToInt32(this.userinfo.userid));
			// The "1=1" seed lets every filter append a uniform " and ..." clause.
			string commpanyids = " 1=1";
			if (key != "")
			{
                commpanyids = commpanyids + " and UI_Name like '%" + key.Replace("'", "''") + "%'";
			}
			if (product != "")
			{
				commpanyids = commpanyids + " and U_PType like '%" + product.Replace("'", "''") + "%'";
			}
			if (companyid != "")
			{
                // The type and area ids are added as converted integers, not quoted text.
                commpanyids = commpanyids + " and UT_ID = " + MyConvert.GetInt32(companyid) + "";
			}
			if (areatypeid != "")
			{
                commpanyids = commpanyids + " and Area_ID = " + MyConvert.GetInt32(areatypeid) + "";
			}

			// The saved-company restriction applies only when no filter at all was given.
			if (key == "" && product == "" && companyid == "" && areatypeid == "")
			{
                if (d != null)
                {
					if (d.Companyids != "")
					{
						// The last character of Companyids is dropped before it goes into the IN
						// list, so "12,15," becomes "12,15".
						commpanyids = commpanyids + " and u_id in(" + d.Companyids.Substring(0, d.Companyids.Length - 1) + ") ";
					}

                }
                else
                {
					commpanyids = commpanyids +" and u_id=0 ";
                }
            }
            this.pageinfo.PageSize  = 20;
			this.pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
			int totalRecord;
            // Only u_id, UI_Name, Area_Id and UT_ID are fetched for each row.
            infolist = DRALEVIA.Business.Utils.GetPaginationData("u_userinfo", "u_id", " u_id,UI_Name,Area_Id,UT_ID ", "u_id desc", commpanyids, this.pageinfo.PageSize, this.pageinfo.PageIndex, out totalRecord);
			this.pageinfo.TotalRecord = totalRecord;
			// The pager links repeat all four filters so that changing page keeps them. Only key
			// is JS-escaped.
			this.SetPagination(pageinfo.PageIndex, config.WebURL + "user/companys." + config.Suffix + "?product=" + product + "&companyid=" + companyid + "&areatypeid=" + areatypeid + "&key=" + DRALEVIA.Core.Utils.JSEscape(key), this.pageinfo.TotalRecord, this.pageinfo.PageSize);
		}
		/// <summary>
		/// 获取地区名称
		/// </summary>
		/// <param name="objAreaId">地区Id</param>
		/// <returns></returns>
        protected string GetAreaName(object objAreaId)
        {
            // Ids of zero or less return an empty name without a lookup. An id with no matching
            // area also returns empty.
            int areaId = MyConvert.GetInt32(objAreaId.ToString());
            if (areaId <= 0)
            {
                return "";
            }
            DRALEVIA.Business.Area objArea = new DRALEVIA.Business.Area();
            AreaInfo order = objArea.GetItem(areaId);
            if (order == null)
            {
                return "";
            }
            return order.Name;
        }
		/// <summary>
		/// 获取公司分类
		/// </summary>
		/// <param name="objTypeId">分类Id</param>
		/// <returns></returns>
        protected string GetUserTypeName(object objTypeId)
        {
            // Same pattern as GetAreaName: a non-positive id or a missing type gives an empty
            // string.
            int id = MyConvert.GetInt32(objTypeId.ToString());
            if (id <= 0)
            {
                return "";
            }
            DRALEVIA.Business.UserType ut = new DRALEVIA.Business.UserType();
            DRALEVIA.Model.UserTypeInfo cuserType = ut.GetItem(Convert.ToInt64(id));
            if (cuserType == null)
            {
                return "";
            }
            return cuserType.UT_Type;
        }
        #endregion
    }
}
