/*
 * Lists, refreshes and deletes the current user's company product categories. Users without
 * iscompanyprotype are sent to a message page, and stat=yes triggers a count update for the user's
 * categories. On a postback whose new value is 删除, the comma-separated sd_id list is deleted only
 * if IsOwnType finds every id among the user's own categories. Every other request simply reloads
 * the list.
 */
using System;
using System.Data;
using DRALEVIA.Business;
using DRALEVIA.Core;

namespace DRALEVIA.Page.user
{
    /// <summary>
    /// 公司产品分类管理
    /// </summary>
    public class companyproducttype : UserBasePage
    {
        public DataTable infolist;

        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="e">参数</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = "管理分类";
            pageinfo.OnLoadEvents = "businessinfo();";
            if (!userinfo.iscompanyprotype)
            {
                GotoMsgBoxPage("此功能对高级用户开放，如有疑问请联系管理员！", 3, "" + config.WebURL + "user/index." + config.Suffix + "");
            }
            if (XYRequest.GetQueryString("stat") == "yes")
            {
                new DRALEVIA.Business.UserProductType().UpdateCompanyProductTypeInfoCount(userinfo.userid);
                GotoMsgBoxPage("更新成功！", 3, "" + config.WebURL + "user/companyproducttype." + config.Suffix + "");
            }
            if (!XYRequest.IsPost())
            {
                BindData(userinfo.userid);
            }
            else if (XYRequest.GetFormString("new") == "删除")
            {
                string sd_id = XYRequest.GetFormString("sd_id");
                // An empty list or any id outside the user's categories skips deletion silently.
                // infolist is still filled, because IsOwnType calls BindData.
                if (sd_id != "" && IsOwnType(sd_id))
                {
                    // A result of zero or more counts as success and sends the user back to this
                    // page. A negative result shows the message asking the user to delete the
                    // information under the category first.
                    int result = new DRALEVIA.Business.UserProductType().Delete(sd_id);
                    if (result >= 0)
                    {
                        GotoPage("" + config.WebURL + "user/companyproducttype." + config.Suffix + "");
                        BindData(userinfo.userid);
                    }
                    else
                    {
                        GotoMsgBoxPage("请先删除相关分类下的信息, 删除失败！", 3, "" + config.WebURL + "user/companyproducttype." + config.Suffix + "");
                    }
                }
            }
            else
            {
                BindData(userinfo.userid);
            }
        }

        /// <summary>
        /// 获取分类列表
        /// </summary>
        /// <param name="U_ID">会员标识id</param>
        public void BindData(long U_ID)
        {
            // Rows are filtered by userid only, and an empty ordering argument is passed.
            infolist = Function.GetDataTable(" where userid=" + U_ID, "", "XY_CompanyProductType");
        }

        /// <summary>
        /// Reloads the user's categories, then requires each trimmed id to equal the first column
        /// of some row. One miss returns false. For example, "3, 7" passes only if both 3 and 7 are
        /// present, while "3," fails because its empty last part matches no row.
        /// </summary>
        private bool IsOwnType(string ids)
        {
            BindData(userinfo.userid);
            foreach (string id in ids.Split(','))
            {
                bool found = false;
                foreach (DataRow row in infolist.Rows)
                {
                    if (row[0].ToString() == id.Trim()) { found = true; break; }
                }
                if (!found) return false;
            }
            return true;
        }
    }
}
