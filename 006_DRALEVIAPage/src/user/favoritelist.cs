/*
 * Lists the current user's saved supply favourites ten per page and lets the user delete selected
 * ones. A GET only calls GetList. A POST whose button value is "删除" passes the submitted
 * comma-separated ids through GetOwnedFavoriteIds, which keeps only ids whose XYV_SupplyFavorite
 * row has this user's U_ID. The remaining ids are deleted, and a message box with a 2-second
 * refresh to the user index is set. The list is rebuilt after every POST, so the template always
 * has rows to show.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using DRALEVIA.Configuration;
using DRALEVIA.Template;
using DRALEVIA.Core;
using DRALEVIA.Business;
using DRALEVIA.Model;

namespace DRALEVIA.Page.user
{
    /// <summary>
    /// 收藏商业信息列表
    /// </summary>
    public class favoritelist : UserBasePage
    {
        /// <summary>
        /// Filled by GetList for the template. It starts as an empty table, so the template never
        /// reads null.
        /// </summary>
        public DataTable infolist = new DataTable();

        /// <summary>
        /// 页面装载时触发
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = "收藏商业信息列表";
            pageinfo.OnLoadEvents = " messageinfo();";
            if (! pageinfo.IsPost)
            {
                GetList();
            }
            else
            {

                string id = XYRequest.GetFormString("sd_id");

                int result = 0;
                // Deletion needs both a non-empty id list and the "删除" submit value; any other
                // POST only reloads the list.
                if (id.Length > 0 && XYRequest.GetFormString("buy") == "删除")
                {
                    DRALEVIA.Business.Favorite fav = new DRALEVIA.Business.Favorite();
                    string ownedid = GetOwnedFavoriteIds(id);
                    // If no submitted id passes the ownership check, result is set to -1, so
                    // Delete is not called and no success message is set.
                    result = ownedid.Length > 0 ? fav.Delete(ownedid) : -1;
                    if (result >= 0)
                    {
                        pageinfo.PageError = 1;
                        pageinfo.MsgboxText = "<a href=\"" + config.WebURL + "user/index." + config.Suffix + "\">删除成功，2秒钟自动跳转如果没有跳转请点此处！</a>";
                        pageinfo.Meta += "<meta http-equiv=refresh content=\"2; url=" + config.WebURL + "user/index." + config.Suffix + "\"> ";
                        pageinfo.MsgboxURL = "" + config.WebURL + "user/index." + config.Suffix + "";
                    }
                }
                GetList();
            }
        }
        /// <summary>
        /// Builds a new comma-separated list of the ids that belong to this user. Example: for
        /// "12,0,34", the 0 is dropped by the &gt; 0 test, and 12 and 34 are each checked with a
        /// row count; if the user owns only 34, the result is "34".
        /// </summary>
        private string GetOwnedFavoriteIds(string ids)
        {
            string owned = "";
            foreach (string part in ids.Split(','))
            {
                long fid = MyConvert.GetInt64(part.Trim());
                if (fid > 0 && DRALEVIA.Core.Function.GetRows(" XYV_SupplyFavorite ", "Fa_ID", " where U_ID=" + userinfo.userid.ToString() + " and Fa_ID=" + fid) > 0)
                {
                    // The comma goes in only after the first kept id, so the list has no leading
                    // separator.
                    owned += (owned.Length > 0 ? "," : "") + fid;
                }
            }
            return owned;
        }
        private void GetList()
        {
            string strWhere = " where  U_ID=" + userinfo.userid.ToString();
            string strfield = "*";
            string table = " XYV_SupplyFavorite ";
            string ordercol = " order by At_PulishDate DESC ";

            // The page number comes from the query string and defaults to 1 when it is absent.
            if (XYRequest.GetQueryString("PageIndex").ToString() != "")
            {
                pageinfo.PageIndex = Convert.ToInt32(XYRequest.GetQueryString("PageIndex"));
            }
            else
            {
                pageinfo.PageIndex = 1;
            }
            
            // The total is counted with the same where clause as the page query, so the pager
            // matches the rows shown.
            pageinfo.TotalRecord = DRALEVIA.Core.Function.GetRows(table, "Fa_ID",strWhere);
            pageinfo.PageSize = 10;
            SetPagination(pageinfo.PageIndex, "" + config.WebURL + "user/favoritelist." + config.Suffix + "", pageinfo.TotalRecord, pageinfo.PageSize);
            // Fetches one page of the user's favourites, newest At_PulishDate first, using Fa_ID
            // as the key column.
            infolist = DRALEVIA.Core.Function.GetPages(pageinfo.PageSize, pageinfo.PageIndex, strWhere, ordercol, table, strfield, "Fa_ID");
           
        }
    }
}
