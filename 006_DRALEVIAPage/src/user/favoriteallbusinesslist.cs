/*
 * Shows the current user's favourites from XYV_FavoriteAllBusinesslist, 10 per page and newest
 * publish date first. On postback, the posted ids are passed through OwnIds. If any remain and the
 * buy value is 删除, they are deleted, and on success a message box with a two-second refresh to the
 * user index is set up. GetList reloads the list on both the GET and postback paths.
 */
using System;
using System.Data;
using DRALEVIA.Business;
using DRALEVIA.Core;

namespace DRALEVIA.Page.user
{
    /// <summary>
    /// 收藏列表
    /// </summary>
    public class favoriteallbusinesslist : UserBasePage
    {
        /// <summary>
        /// Initialized to an empty table so it is never null before GetList replaces it.
        /// </summary>
        public DataTable infolist = new DataTable();

        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="e">参数</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = "收藏所以商业信息列表";
            pageinfo.OnLoadEvents = " messageinfo();";
            if (!pageinfo.IsPost)
            {
                GetList();
            }
            else
            {
                // OwnIds runs on every postback, even when the button value is not 删除.
                string sd_id = OwnIds(XYRequest.GetFormString("sd_id"), "XYV_FavoriteAllBusinesslist", "Fa_ID");
                int result = 0;
                // Deletion needs both a non-empty owned id list and the 删除 button value.
                if (sd_id.Length > 0 && XYRequest.GetFormString("buy") == "删除")
                {
                    Favorite newinfo = new Favorite();
                    result = newinfo.Delete(sd_id);
                    if (result >= 0)
                    {

                        // A negative delete result sets no message, so the page just shows the
                        // reloaded list.
                        pageinfo.PageError = 1;
                        pageinfo.MsgboxText =
                            "<a href=\"" + config.WebURL + "user/index." + config.Suffix +
                            "\">删除成功，2秒钟自动跳转如果没有跳转请点此处！</a>";
                        // The meta refresh is appended to any existing Meta content and points to
                        // the same user index URL as the message link.
                        pageinfo.Meta = pageinfo.Meta + "<meta http-equiv=refresh content=\"2; url=" + config.WebURL +
                                        "user/index." + config.Suffix + "\"> ";
                        pageinfo.MsgboxURL = "" + config.WebURL + "user/index." + config.Suffix + "";
                    }
                }
                GetList();
            }
        }
        /// <summary>
        /// 获取列表
        /// </summary>
        private void GetList()
        {
            string where = " where  U_ID=" + userinfo.userid.ToString();
            string filed = "*";
            string tablename = " XYV_FavoriteAllBusinesslist ";
            string orderName = " order by At_PulishDate DESC ";
            // A missing PageIndex means page 1.
            if (XYRequest.GetQueryString("PageIndex").ToString() != "")
            {
                this.pageinfo.PageIndex = Convert.ToInt32(XYRequest.GetQueryString("PageIndex"));
            }
            else
            {
                this.pageinfo.PageIndex = 1;
            }
            // The count uses the same where clause as the page fetch. PageSize is set before
            // SetPagination and GetPages, which both use it.
            this.pageinfo.TotalRecord = Function.GetRows(tablename, "Fa_ID", where);
            this.pageinfo.PageSize = 10;
            this.SetPagination(this.pageinfo.PageIndex, "" + config.WebURL + "user/favoriteallbusinesslist." + config.Suffix + "", this.pageinfo.TotalRecord, this.pageinfo.PageSize);
            infolist = Function.GetPages(this.pageinfo.PageSize, this.pageinfo.PageIndex, where, orderName, tablename, filed, "Fa_ID");
        }
    }
}
