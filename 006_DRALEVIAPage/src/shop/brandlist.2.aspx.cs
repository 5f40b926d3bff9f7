/*
 * Gives a shop page the shop owner's approved brand entries and their image links. GetBrand reads
 * XYV_Brand rows for shopuserinfo's user with AuditingState=1, newest B_ID first. It renames the
 * columns to generic names such as infoId, infoTitle and htmlpage for the template to bind.
 * GetInfoImgHref turns an id string into an image link for u_barnd.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DRALEVIA.Core;

using DRALEVIA.Business;

namespace DRALEVIA.Page.shop
{
    /// <summary>
    /// 品牌系列
    /// </summary>
    public class brandlist : ShopBasePage
    {

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }
        protected DataTable GetBrand()
        {
            string columns = "B_ID as infoId,B_Type as infoTitle,B_HtmlPage as htmlpage,B_ClickNum as clicknum,Addtime,IsHasImage,B_Remark as details";
            string strWhere = " U_ID=" + this.shopuserinfo.userid + " and  AuditingState=1 ";
            string orderby = "B_ID desc";
            return DRALEVIA.Business.Utils.ExecuteTable("XYV_Brand", columns, strWhere, orderby, 0);
        }


        /// <summary>
        /// 获取信息图片链接
        /// <param name="strInfoId">信息ID</param>
        /// </summary>
        protected string GetInfoImgHref(string strInfoId)
        {
            long tmpId = DRALEVIA.Core.MyConvert.GetInt64(strInfoId);
            return GetInfoImgHref("u_barnd", tmpId);
        }
    }
}
