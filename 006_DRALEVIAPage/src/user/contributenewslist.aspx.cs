/*
 * Lists the logged-in user's own contributed news items from n_news, ten per page and newest
 * first, with an optional title keyword filter, and deletes selected items on a delete post. On a
 * GET the keyword comes from the query string and is unescaped with JSunescape; on other posts it
 * comes from the form. A delete first passes every submitted id through IsOwnNewsIds, then
 * redirects back to this list. NEWlsit fills the shared pageinfo paging fields and the public
 * infolist table for the page to render.
 */
using System.Data;
using DRALEVIA.Business;
using DRALEVIA.Core;

namespace DRALEVIA.Page.user
{
    public partial class contributenewslist : UserBasePage
    {
        public contributenewslist()
        {
        }
        public DataTable infolist;
        protected string key = "";

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);

            this.pageinfo.PageTitle = "投稿管理";
            this.pageinfo.OnLoadEvents = "basicinfo();";
            if (!XYRequest.IsPost())
            {
                this.key = DRALEVIA.Core.Utils.JSunescape(DRALEVIA.Core.XYRequest.GetQueryString("key")).Trim();
                this.NEWlsit(this.userinfo.userid);
            }
            else
            {
                if (XYRequest.GetFormString("new") == "删除")
                {
                    string chinfoid = XYRequest.GetFormString("sd_id");
                    // Deletion runs only when the id list is non-empty and every id in it belongs
                    // to the current user.
                    if (chinfoid.ToString() != "" && this.IsOwnNewsIds(chinfoid))
                    {
                        News newinfo = new News();

                        int result = 0;
                        result = newinfo.Delete(chinfoid);
                        // Only a negative result from Delete counts as failure; zero counts as
                        // success.
                        if (result >= 0)
                        {
                            this.GotoPage("" + this.config.WebURL + "user/contributenewslist." + this.config.Suffix + "");
                            this.NEWlsit(this.userinfo.userid);
                            return;
                        }
                        else
                        {
                            string msg = "删除失败！";
                            int type = 3;
                            this.GotoMsgBoxPage(msg, type, "" + this.config.WebURL + "user/contributenewslist." + this.config.Suffix + "");
                        }
                    }
                }
                else
                {
                    this.key = XYRequest.GetFormString("key").Trim();
                    this.NEWlsit(this.userinfo.userid);
                }
            }
        }
        /// <summary>
        /// Returns false as soon as any comma-separated part fails to parse as a long, then
        /// requires the n_news row count for these ids with contributor equal to the user to match
        /// the number of parts; for example "5,7" passes only if both rows are the user's, and
        /// "5,5" gives two parts but at most one row, so it fails.
        /// </summary>
        private bool IsOwnNewsIds(string ids)
        {
            string[] parts = ids.Split(',');
            foreach (string p in parts)
            {
                long n;
                if (!long.TryParse(p.Trim(), out n)) return false;
            }
            return Function.GetRows(" n_news ", "NS_ID", "where contributor=" + this.userinfo.userid + " and NS_ID in (" + ids + ")") == parts.Length;
        }
        public void NEWlsit(long U_ID)
        {
            // Convert.ToInt32 throws on a non-numeric PageIndex, and the value set here is
            // replaced just below by XYRequest.GetInt with a default of 1.
            if (XYRequest.GetQueryString("PageIndex").ToString() != "")
            {
                pageinfo.PageIndex = System.Convert.ToInt32(XYRequest.GetQueryString("PageIndex"));
            }
            else
            {
                pageinfo.PageIndex = 1;
            }
            this.pageinfo.PageSize = 10;
            // The total counts every item of the user and does not apply the keyword.
            this.pageinfo.TotalRecord = Function.GetRows(" n_news ", "NS_ID", "where contributor=" + U_ID + "");
            this.pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
            // Pager links carry the key JS-escaped, so the filter survives page changes and is
            // unescaped again on the next GET.
            this.SetPagination(this.pageinfo.PageIndex, this.config.WebURL + "user/contributenewslist." + this.config.Suffix + "?U_ID=" + this.userinfo.userid + "&key=" + DRALEVIA.Core.Utils.JSEscape(this.key), this.pageinfo.TotalRecord, this.pageinfo.PageSize);
            if (this.key != "")
            {
                // Single quotes in the key are doubled before it is placed inside the LIKE string
                // literal.
                this.infolist = Function.GetPages(this.pageinfo.PageSize, this.pageinfo.PageIndex, " where contributor=" + U_ID + " and NS_NewsName like '%" + this.key.Replace("'", "''") + "%'", " order by NS_AddTime desc ", " n_news ", "NS_ID, contributor,NS_NewsName,NS_AddTime ", " NS_ID ");
            }
            else
            {
                this.infolist = Function.GetPages(this.pageinfo.PageSize, this.pageinfo.PageIndex, " where contributor=" + U_ID + "", " order by NS_AddTime desc ", " n_news ", "NS_ID, contributor,NS_NewsName,NS_AddTime ", " NS_ID ");
            }
        }
    }
}
