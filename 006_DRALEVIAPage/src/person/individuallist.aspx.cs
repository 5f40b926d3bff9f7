/*
 * Shows the logged-in person's profile. On a GET, values from userinfo are copied into public
 * string fields that the page markup reads. On a post the fields stay at their empty defaults.
 */
using DRALEVIA.Business;
using DRALEVIA.Core;

namespace DRALEVIA.Page.person
{
    /// <summary>
    /// 查看个人信息页
    /// </summary>
    public class individuallist : PersonBasePage
    {
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = "查看个人信息";
            pageinfo.TabName = "u_Individual";
            if (!XYRequest.IsPost())
            {
                name = userinfo.realname;
                // The boolean sex flag becomes a code for the markup: true gives "1" and false
                // gives "2".
                if (userinfo.sexbool)
                    sex = "1";
                else
                    sex = "2";
                phone = userinfo.telephone;
                address = userinfo.address;
                code = userinfo.idcode;
                postcode = userinfo.zipcode;
                mobil = userinfo.mobile;
                uemail = userinfo.email;
                area = userinfo.areaname;
            }
        }

        protected DRALEVIA.Model.IndividualInfo Ind = new DRALEVIA.Model.IndividualInfo();

        /// <summary>
        /// Each display field starts as an empty string, so a postback renders blanks rather than
        /// nulls.
        /// </summary>
        public string name = "";
        public string sex = "";
        public string phone = "";
        public string mobil = "";
        public string address = "";
        public string code = "";
        public string postcode = "";
        public string ui_name = "";
        public string area = "";
        public string uemail = "";
    }
}
