/*
 * Loads the certification records shown on a shop's credit page. It runs only when the u_name
 * query value is present and the base page resolved a shop owner. It then sets formation to twice
 * the owner's profile completeness percentage and runs four queries, one per certificate type 1 to
 * 4. Each query is limited to audited, open records of that owner.
 */
using System;
using System.Data;

using DRALEVIA.Configuration;
using DRALEVIA.Template;
using DRALEVIA.Model;
using DRALEVIA.Business;
using DRALEVIA.Core;

namespace DRALEVIA.Page.shop
{
    public class cred : ShopBasePage
    {
        public DataTable dts = new DataTable();
        public DataTable dtj = new DataTable();
        public DataTable dtc = new DataTable();
        public DataTable dtq = new DataTable();
        public int formation;

        #region 页面加载
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            //注销用户则不显示
            if (XYRequest.GetQueryString("u_name") != "" && shopuserinfo != null)
            {
                // For example, a profile that is 40 percent complete gives formation 80.
                formation = shopuserinfo.infoperfectpercent*2;
                //查询信用认证信息
                Certificate cert = new Certificate();
                string StrWhere = " where U_ID=" + shopuserinfo.userid + " and CE_Type=1 and CE_IsAuditing = 1 and CE_Isopen=1";
                dts = cert.GetDataTable(StrWhere, "");
                StrWhere = " where U_ID=" + shopuserinfo.userid + " and CE_Type=2 and CE_IsAuditing = 1 and CE_Isopen=1";
                dtj = cert.GetDataTable(StrWhere, "");
                StrWhere = " where U_ID=" + shopuserinfo.userid + " and CE_Type=3 and CE_IsAuditing = 1 and CE_Isopen=1";
                dtc = cert.GetDataTable(StrWhere, "");
                StrWhere = " where U_ID=" + shopuserinfo.userid + " and CE_Type=4 and CE_IsAuditing = 1 and CE_Isopen=1";
                dtq = cert.GetDataTable(StrWhere, "");
            }
        }
        #endregion
    }
}
