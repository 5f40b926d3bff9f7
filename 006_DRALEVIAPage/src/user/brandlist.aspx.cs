/*
 * Lists the signed-in user's approved brands with paging and an optional keyword search, and
 * handles a posted bulk delete. OnLoad first handles any delete, then always calls BindData.
 * BindData runs InitParam to set the page index, page size and key, counts the brands in each
 * audit state, and loads the current page. The delete removes only ids whose brand belongs to the
 * current user.
 */
using System;
using System.Data;
using System.Web;

using DRALEVIA.Configuration;
using DRALEVIA.Business;
using DRALEVIA.Model;
using DRALEVIA.Core;


namespace DRALEVIA.Page.user
{
    public partial class brandlist : UserBasePage
    {
        /// <summary>
        /// The page rows that GetPages returns for the current filter, read by the markup.
        /// </summary>
        public DataTable infolist;
        /// <summary>
        /// Brand counts by AuditingState: 1 for audited, 0 for not audited, null for still
        /// auditing; each is limited to this user.
        /// </summary>
        public int auditedcount;
        public int notauditedcount;
        public int auditingcount;
        public int summessage;
        /// <summary>
        /// Search text matched against B_Type; it comes from the form on a post and from the
        /// unescaped query string otherwise.
        /// </summary>
        protected string key = "";
        /// <summary>
        /// 页面初始化事件
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            //基类OnLoad
            base.OnLoad(e);
            pageinfo.OnLoadEvents = "businessinfo();";
            pageinfo.PageTitle = "品牌信息管理";
            string msg = "";
            // Runs only when the posted "barnd" field carries the delete button's text 删除.
            if (XYRequest.IsPost() && XYRequest.GetFormString("barnd") == "删除")
            {
                //信息实例
                Brand barnd = new Brand();
                string sd_id = "";
                //接收传值
                sd_id = XYRequest.GetFormString("sd_id");
                if (sd_id.ToString() != "")
                {
                    string ownedids = "";
                    // The list is parsed and filtered by owner: "3, x,7" with both 3 and 7 owned
                    // gives "3,7", and "x" is skipped.
                    foreach (string part in sd_id.Split(','))
                    {
                        long bid;
                        if (long.TryParse(part.Trim(), out bid))
                        {
                            BrandInfo item = barnd.GetItem(bid);
                            if (item != null && item.UserID == userinfo.userid)
                            {
                                ownedids += (ownedids == "" ? "" : ",") + bid.ToString();
                            }
                        }
                    }
                    // When no id survives the filter, back stays -1 and the failure message is
                    // shown without calling Delete.
                    int back = -1;
                    if (ownedids != "")
                    {
                        back = barnd.Delete(ownedids);
                    }
                    if (back >= 0)
                    {
                        msg = "删除成功！";
                    }
                    else
                    {
                        msg = "删除失败！";
                    }
                    // InitParam has not run yet at this point, so key is still empty and the
                    // redirect carries an empty key.
                    GotoMsgBoxPage(msg, config.WebURL + "user/brandlist." + config.Suffix + "?key=" + Utils.JSEscape(key));
                }
            }
            BindData();
        }
        private void InitParam()
        {
            // A post resets paging to page 1 and takes the key from the form; a GET reads the page
            // index, defaulting to 1, and the escaped key from the query.
            if (XYRequest.IsPost())
            {
                pageinfo.PageIndex = 1;
                key = XYRequest.GetFormString("key").Trim();
            }
            else
            {
                pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
                key = Utils.JSunescape(XYRequest.GetQueryString("key")).Trim();//增加模糊查询
            }
            pageinfo.PageSize = 20;//设置每页数量
        }
        public void BindData()
        {
            InitParam();
            auditedcount = Function.GetRows(" XYV_Brand ", "B_ID", " where AuditingState=1 and U_ID=" + userinfo.userid);
            auditingcount = Function.GetRows(" XYV_Brand ", "B_ID", " where AuditingState is null and U_ID=" + userinfo.userid);
            notauditedcount = Function.GetRows(" XYV_Brand ", "B_ID", " where AuditingState=0 and U_ID=" + userinfo.userid);
            string wherestr = " where AuditingState=1  and  U_ID=" + userinfo.userid;
            if ("" != key)
            {
                // Single quotes are doubled before the key goes into the LIKE clause, e.g. O'Neil
                // becomes O''Neil.
                wherestr += " and B_Type like '%" + key.Replace("'", "''") + "%'";//增加模糊查询条件
            }
            // PageCount receives the number of matching rows, which SetPagination uses together
            // with the page size of 20.
            pageinfo.PageCount = Function.GetRows(" XYV_Brand ", "B_ID", wherestr);//查询符合条件的条数
            SetPagination(pageinfo.PageIndex, "" + config.WebURL + "user/brandlist." + config.Suffix + "?key=" + Utils.JSEscape(key), pageinfo.PageCount, pageinfo.PageSize);
            // Returns the requested page of XYV_Brand rows, newest addtime first, paged on B_ID.
            infolist = Function.GetPages(pageinfo.PageSize, pageinfo.PageIndex, wherestr, " order by addtime desc ", " XYV_Brand ", "*", " B_ID ");
        }
    }
}
