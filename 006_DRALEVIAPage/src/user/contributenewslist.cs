/*
 * Lets the signed-in user list, search and delete the news items they contributed. A GET takes the
 * search key from the query string and a search POST takes it from the form. Both then call
 * NEWlsit, which pages the n_news rows whose contributor is the user, filtered by title when a key
 * is set. A delete POST removes the comma-separated ids in sd_id only after IsOwnNews confirms
 * each one belongs to the user, then redirects back to the list. NEWlsit JS-escapes the key into
 * the pagination links and a GET unescapes it, so later pages keep the same filter.
 */
#region
using System;
using System.Data;
using DRALEVIA.Business;
using DRALEVIA.Core;
using DRALEVIA.Template;
#endregion
namespace DRALEVIA.Page.user
{
    /// <summary>
    ///  外部投稿新闻
    /// </summary> 
    public class contributenewslist : UserBasePage
    {
        public DataTable infolist;
        #region 变量
        /// <summary>
        /// Title search term; an empty value means no title filter.
        /// </summary>
        protected string key = "";
        #endregion
        #region 事件
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = "投稿管理";
            pageinfo.OnLoadEvents = "basicinfo();";

            if (!Core.XYRequest.IsPost())
            {
                // The key is unescaped here to undo the JSEscape that NEWlsit applies when it
                // builds the pagination links.
                key = Core.Utils.JSunescape(Core.XYRequest.GetQueryString("key")).Trim();
                NEWlsit(userinfo.userid);

            }
            else
            {
                string Ns_ID = "";
                if (XYRequest.GetFormString("new") == "删除")
                {
                    Ns_ID = XYRequest.GetFormString("sd_id");
                   
                    if (Ns_ID.ToString() != "")
                    {
                        // Starting at -1 means a failed ownership check lands in the failure
                        // branch and no delete is tried.
                        int rint = -1;
                        if (IsOwnNews(Ns_ID, userinfo.userid))
                            rint = new DRALEVIA.Business.News().Delete(Ns_ID);

                        if (rint >= 0)
                        {
                            // GotoPage sends the browser back to the list, and the list is also
                            // rebuilt for this response.
                            GotoPage("" + config.WebURL + "user/contributenewslist." + config.Suffix + "");
                            NEWlsit(userinfo.userid);
                        }
                        else
                        {
                            GotoMsgBoxPage("删除失败！", 3, "" + config.WebURL + "user/contributenewslist." + config.Suffix + "");
                        }
                    }
                    else
                    {
                        //未选中时仍列出投稿
                        NEWlsit(userinfo.userid);
                    }
                }
                else
                {
                    key = XYRequest.GetFormString("key").Trim();
                    NEWlsit(userinfo.userid);
                }
            }

        }
        #endregion


        #region DAO
        /// <summary>
        /// 获得投稿新闻
        /// </summary>
        public void NEWlsit(long U_ID)
        {
            if (XYRequest.GetQueryString("PageIndex").ToString() != "")
            {
                pageinfo.PageIndex = Convert.ToInt32(XYRequest.GetQueryString("PageIndex"));
            }
            else
            {
                pageinfo.PageIndex = 1;
            }
            pageinfo.PageSize = 10;
            // Single quotes in key are doubled inside the LIKE pattern, and the same where clause
            // is used in the GetPages calls below, so the count covers exactly the rows being
            // paged.
            pageinfo.TotalRecord = Function.GetRows(" n_news ", "NS_ID", "where contributor=" + U_ID + (key != "" ? " and NS_NewsName like '%" + key.Replace("'", "''") + "%'" : ""));
            pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
            // U_ID and the escaped key are carried in each page link, so moving to another page
            // keeps the search.
            this.SetPagination(pageinfo.PageIndex, config.WebURL + "user/contributenewslist." + config.Suffix + "?U_ID=" + userinfo.userid + "&key=" + Core.Utils.JSEscape(key), pageinfo.TotalRecord, pageinfo.PageSize);
            if (key != "")
            {
                infolist = Function.GetPages(pageinfo.PageSize, pageinfo.PageIndex, " where contributor=" + U_ID + " and NS_NewsName like '%" + key.Replace("'", "''") + "%'", " order by NS_AddTime desc ", " n_news ", "NS_ID, contributor,NS_NewsName,NS_AddTime ", " NS_ID ");
            }
            else
            {
                infolist = Function.GetPages(pageinfo.PageSize, pageinfo.PageIndex, " where contributor=" + U_ID , " order by NS_AddTime desc ", " n_news ", "NS_ID, contributor,NS_NewsName,NS_AddTime ", " NS_ID ");
            }
        }

        /// <summary>
        /// Returns true only when every comma-separated id parses as a long and matches an n_news
        /// row contributed by U_ID, and one bad id fails the whole set. For example, "12, 15" where
        /// 15 belongs to another user returns false, so nothing is deleted. A trailing comma, as in
        /// "12,", leaves an empty part that fails TryParse.
        /// </summary>
        private bool IsOwnNews(string ids, long U_ID)
        {
            foreach (string id in ids.Split(','))
            {
                long nid;
                if (!long.TryParse(id.Trim(), out nid) || Function.GetRows(" n_news ", "NS_ID", "where contributor=" + U_ID + " and NS_ID=" + nid) == 0)
                    return false;
            }
            return true;
        }
        #endregion
    }

}
