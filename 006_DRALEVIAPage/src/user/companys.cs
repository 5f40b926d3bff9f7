/*
 * Lists user records from the xyv_userinfo view in pages of 20. They are filtered by the posted
 * search fields or, when there is no search, by the company list stored in the current user's
 * UserData record.
 */
using System;
using System.Web;
using System.Drawing.Imaging;
using System.Data;
using DRALEVIA.Configuration;
using DRALEVIA.Core;
using DRALEVIA.Business;
using DRALEVIA.Model;
using DRALEVIA.Template;

namespace DRALEVIA.Page.user
{
    public class companys : UserBasePage
    {
        public DataTable infolist;
        /// <summary>
        /// Search filters, set only from a POST; on a GET they stay empty, so paging falls back to
        /// the default restriction.
        /// </summary>
        protected string key = "";
        protected string product = "";
        protected string companyid = "";
        protected string areatypeid = "";
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Bind();
        }

        private void Bind()
        {
            if (XYRequest.IsPost())
            {
                product = XYRequest.GetFormString("product").Trim();
                key = XYRequest.GetFormString("key").Trim();
                companyid = XYRequest.GetFormString("companyid").Trim();
                areatypeid = XYRequest.GetFormString("areatypeid").Trim();
            }
            DRALEVIA.Business.UserData userData = new DRALEVIA.Business.UserData();
            var msModel = new DRALEVIA.Model.UserData();
            msModel = userData.GetItem((long)Convert.ToInt32(userinfo.userid));
            // Starting with 1=1 lets each filter below append with " and ". Text filters double
            // single quotes, and numeric ones are added only when they parse as a long.
            string where = " where 1=1 ";
            if (key != "")
            {
                where += " and UI_Name like '%" + key.Replace("'", "''") + "%'";
            }
            if (product != "")
            {
                where += " and U_PType like '%" + product.Replace("'", "''") + "%'";
            }
            long companyTypeId;
            if (companyid != "" && long.TryParse(companyid, out companyTypeId))
            {
                where += " and UT_ID = " + companyTypeId + "";
            }
            long areaId;
            if (areatypeid != "" && long.TryParse(areatypeid, out areaId))
            {
                where += " and Area_ID = " + areaId + "";
            }
            // A filter counts as set when it is non-empty, so a non-numeric companyid skips the
            // stored company list even though it adds no UT_ID condition.
            if (key == "" && product == "" && companyid == "" && areatypeid == "")
            {
                // Without a UserData record the list is limited to u_id=0.
                if (msModel != null)
                {
                    if (msModel.Companyids != "")
                    {
                        // The last character of Companyids is cut off, so "3,7," becomes "3,7" for
                        // the in clause; an empty Companyids adds no restriction.
                        var cs = msModel.Companyids.Substring(0, msModel.Companyids.Length - 1);
                        where += " and u_id in(" + cs + ") ";
                    }
                }
                else
                {
                    where += " and u_id=0 ";
                }
            }
            pageinfo.PageSize = 20;
            pageinfo.PageCount = Function.GetRows(" xyv_userinfo ", "U_ID", where);
            // The page index always comes from the query string, even on a POST; PageCount holds
            // the total row count.
            pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);

            infolist = Function.GetPages(pageinfo.PageSize, pageinfo.PageIndex,
            where, " order by AddTime desc ",
            " xyv_userinfo ", " * ", " U_ID ");

        }

    }
}
