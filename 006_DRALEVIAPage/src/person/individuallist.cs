/*
 * Fills the template's profile fields from the logged-in member's userinfo on a first load, so the
 * page shows the member's own details; on a post every field keeps its empty default.
 */
using System;
using System.Web;
using DRALEVIA.Page;
using DRALEVIA.Business;
using DRALEVIA.Model;

namespace DRALEVIA.Page.person
{
    public class individuallist : PersonBasePage
    {
        #region 声明字段
        protected IndividualInfo Ind = new IndividualInfo();
        public string name = "";
        public string sex = "";
        public string phone = "";
        public string mobil = "";
        public string address = "";
        public string code = "";
        public string postcode = "";
        public string ui_name = "";
        public string area="";
        public string uemail="";
        #endregion

        /// <summary>
        /// 页面加载事件
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            
            pageinfo.PageTitle = "查看个人信息";
            pageinfo.TabName = "u_Individual";

            if (!(DRALEVIA.Core.XYRequest.IsPost()))
            {
                // The copy runs only on a non-post request, and each public string takes one
                // userinfo property.
                name = userinfo.realname;
                // sex holds a code rather than text: a true sexbool gives "1", and false gives
                // "2".
                if (userinfo.sexbool == true)
                {
                    sex = "1";// 男
                }
                else
                {
                    sex = "2";// 女
                }
                phone = userinfo.telephone;
                address = userinfo.address;
                code = userinfo.idcode;
                postcode = userinfo.zipcode;
                mobil = userinfo.mobile;
                
                // Email and area name are copied like the fields above, so the template can show
                // them next to the contact details.
                uemail = userinfo.email;
                area = userinfo.areaname;
                
            }

        }
    }
}
