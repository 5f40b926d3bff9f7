/*
 * Lists every favorite the logged-in user has saved, taken from the XYV_FavoriteAllBusinesslist
 * view, ten per page and newest first, and handles delete posts. A post runs a delete only when
 * sd_id is non-empty and the buy button carries the delete caption. In that case Favorite.Delete
 * is called, and a non-negative result sets the pageinfo message-box fields to show a notice and
 * refresh to the user index after 2 seconds. GetList runs on both GET and post, so the list is
 * rebuilt after a delete.
 */
using System.Data;
using DRALEVIA.Business;
using DRALEVIA.Core;

namespace DRALEVIA.Page.user
{
    public partial class favoriteallbusinesslist : UserBasePage
    {
        public favoriteallbusinesslist()
        {
        }
        /// <summary>
        /// Starts as an empty table so the markup can bind it before GetList fills it.
        /// </summary>
        public DataTable infolist = new DataTable();

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);

            this.pageinfo.PageTitle = "收藏所以商业信息列表";
            this.pageinfo.OnLoadEvents = " messageinfo();";
            if (!this.pageinfo.IsPost)
            {
                this.GetList();
            }
            else
            {
                string chinfoid = XYRequest.GetFormString("sd_id");
                int result = 0;
                // Both conditions must hold, so an empty checkbox value or any other button skips
                // the delete and only relists.
                if (chinfoid.Length > 0 && XYRequest.GetFormString("buy") == "删除")
                {
                    Favorite favor = new Favorite();
                    result = favor.Delete(chinfoid);
                    if (result >= 0)
                    {
                        // PageError set to 1 together with MsgboxText and MsgboxURL is the notice
                        // pattern these user pages share. The meta refresh appended to Meta
                        // performs the 2-second redirect to the index.
                        this.pageinfo.PageError = 1;
                        this.pageinfo.MsgboxText = "<a href=\"" + this.config.WebURL + "user/index." + this.config.Suffix +
                                                   "\">删除成功，2秒钟自动跳转如果没有跳转请点此处！</a>";
                        this.pageinfo.Meta = this.pageinfo.Meta + "<meta http-equiv=refresh content=\"2; url=" +
                                             this.config.WebURL + "user/index." + this.config.Suffix + "\"> ";
                        this.pageinfo.MsgboxURL = "" + this.config.WebURL + "user/index." + this.config.Suffix + "";
                    }
                }
                this.GetList();
            }
        }
        /// <summary>
        /// Filters on the current user's ID, counts rows by Fa_ID, points the pager links at the
        /// bare page URL, and loads the page with all columns sorted by At_PulishDate descending.
        /// </summary>
        private void GetList()
        {
            string WhereString = " where  U_ID=" + userinfo.userid.ToString();
            string searchFiled = "*";
            string TableName = " XYV_FavoriteAllBusinesslist ";
            string OrderString = " order by At_PulishDate DESC ";
            // A non-numeric PageIndex makes Convert.ToInt32 throw a FormatException; an empty one
            // falls back to page 1.
            if (XYRequest.GetQueryString("PageIndex").ToString() != "")
            {
                pageinfo.PageIndex = System.Convert.ToInt32(XYRequest.GetQueryString("PageIndex"));
            }
            else
            {
                pageinfo.PageIndex = 1;
            }
            pageinfo.TotalRecord = Function.GetRows(TableName, "Fa_ID", WhereString);
            this.pageinfo.PageSize = 10;
            this.SetPagination(this.pageinfo.PageIndex, this.config.WebURL + "user/favoriteallbusinesslist." + this.config.Suffix + "", this.pageinfo.TotalRecord, this.pageinfo.PageSize);
            this.infolist = Function.GetPages(this.pageinfo.PageSize, this.pageinfo.PageIndex, WhereString, OrderString, TableName, searchFiled, "Fa_ID");
        }
    }
}
