/*
 * Shows online join messages from the XYV_OnlineJoin view that the user either received
 * (InfoUserID) or sent (UserID), ten per page and newest first, with optional reply-state,
 * date-range and info filters. On a delete post, OwnedIds keeps only the submitted ids that are
 * numeric and linked to the user, OnlineJoin.Delete removes them, and the pageinfo message-box
 * fields and a meta refresh report the outcome. Every other request rebuilds the list through
 * messagelsit, which writes type, pageinfo and infolist.
 */
using System.Data;
using DRALEVIA.Business;
using DRALEVIA.Core;

namespace DRALEVIA.Page.user
{
    public partial class joinlist : UserBasePage
    {
        public joinlist()
        {
        }
        public DataTable infolist;
        protected string type = "";

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);

            this.pageinfo.OnLoadEvents = " messageinfo();";
            if (!XYRequest.IsPost())
            {
                // The title is set only on a GET, not on posts.
                this.pageinfo.PageTitle = "我收到的加盟信息";
                this.messagelsit();
            }
            else
            {
                if (XYRequest.GetFormString("msg") == "查询")
                {
                    this.messagelsit();
                }
                else
                {
                    if (XYRequest.GetFormString("message") == "删除")
                    {
                        string ID = "";
                        ID = this.OwnedIds(XYRequest.GetFormString("ckid"));
                        // When no submitted id survives the ownership check, nothing is deleted
                        // and no message is set.
                        if (ID.ToString() != "")
                        {
                            OnlineJoin onlineinfo = new OnlineJoin();
                            int i = 0;
                            i = onlineinfo.Delete(ID);
                            if ( i >= 0)
                            {
                                // PageError 1 shows the success box, and the meta refresh reloads
                                // the current path with an empty query after 2 seconds.
                                this.pageinfo.PageError = 1;
                                this.pageinfo.MsgboxText = "删除成功！\n 系统会在5秒后自动跳转到指定页面！";
                                this.pageinfo.Meta = this.pageinfo.Meta + "<meta http-equiv=refresh content=\"2; url=?\"> ";
                                this.pageinfo.MsgboxURL = "?";
                            }
                            else
                            {
                                // On failure PageError is left unchanged and only the text and
                                // return URL are set.
                                this.pageinfo.MsgboxText = "删除失败！";
                                this.pageinfo.MsgboxURL = "?";
                            }
                        }
                    }
                    else
                    {
                        this.messagelsit();
                    }
                }
            }
        }
        /// <summary>
        /// The type comes from the query string and defaults to "receive"; any other non-empty
        /// value selects sent messages. Each applied filter is appended both to WhereString and to
        /// backurl, so the pagination links reproduce the same filtering.
        /// </summary>
        public void messagelsit()
        {
            string backurl = this.config.WebURL + "user/joinlist." + this.config.Suffix + "";
            this.type = XYRequest.GetQueryString("type");
            if ("" == this.type)
            {
                this.type = "receive";
            }
            backurl = backurl + "?type=" + this.type;
            string WhereString = "";
            if ("receive" == this.type)
            {
                WhereString = " where InfoUserID=" + this.userinfo.userid.ToString();
            }
            else
            {
                WhereString = " where UserID=" + this.userinfo.userid.ToString();
            }
            // The index set here is replaced below by XYRequest.GetInt with a default of 1.
            if (XYRequest.GetQueryString("PageIndex") != "")
            {
                this.pageinfo.PageIndex = System.Convert.ToInt32(XYRequest.GetQueryString("pageindex"));
            }
            else
            {
                this.pageinfo.PageIndex = 1;
            }
            // HasReply is converted to an int before it is concatenated, so a non-numeric value
            // throws instead of reaching the query.
            if (XYRequest.GetFormString("HasReply") != "")
            {
                WhereString = WhereString + " and HasReply=" + System.Convert.ToInt32(XYRequest.GetFormString("HasReply"));
                backurl = backurl + "&HasReply=" + XYRequest.GetFormString("HasReply");
            }
            // datemes is a count of months back; for example 3 limits AddTime to between now minus
            // three months and now. The DateTime values are formatted by string.Concat with the
            // current culture.
            if (XYRequest.GetFormString("datemes") != "")
            {
                WhereString = string.Concat(new object[]
                {
                    WhereString,
                    " and AddTime  between  '",
                    System.DateTime.Now.AddMonths(-System.Convert.ToInt32(XYRequest.GetFormString("datemes"))),
                    "' and  '",
                    System.DateTime.Now,
                    "'"
                });
                backurl = backurl + "&datemes=" + XYRequest.GetFormString("datemes");
            }
            // When datemes arrives in both the form and the query string, two between clauses are
            // added and both must hold.
            if (XYRequest.GetQueryString("datemes") != "")
            {
                WhereString = string.Concat(new object[]
                {
                    WhereString,
                    " and AddTime  between  '",
                    System.DateTime.Now.AddMonths(-System.Convert.ToInt32(XYRequest.GetQueryString("datemes"))),
                    "' and  '",
                    System.DateTime.Now,
                    "'"
                });
                backurl = backurl + "&datemes=" + XYRequest.GetQueryString("datemes");
            }
            // infoid narrows the list to a single InvestmentID; Convert.ToInt64 throws on a
            // non-numeric value.
            if (XYRequest.GetQueryString("infoid") != "")
            {
                WhereString = WhereString + " and InvestmentID=" + System.Convert.ToInt64(XYRequest.GetQueryString("infoid"));
                backurl = backurl + "&infoid=" + XYRequest.GetQueryString("infoid");
            }
            // nosee is a second HasReply filter taken from the query string.
            if (XYRequest.GetQueryString("nosee") != "")
            {
                WhereString = WhereString + " and HasReply=" + System.Convert.ToInt32(XYRequest.GetQueryString("nosee"));
                backurl = backurl + "&nosee=" + XYRequest.GetQueryString("nosee");
            }
            this.pageinfo.PageSize = 10;
            this.pageinfo.TotalRecord = Function.GetRows(" XYV_OnlineJoin ", "ID", WhereString);
            this.pageinfo.PageIndex = XYRequest.GetInt("PageIndex", 1);
            this.SetPagination(this.pageinfo.PageIndex, backurl, this.pageinfo.TotalRecord, this.pageinfo.PageSize);
            this.infolist = Function.GetPages(this.pageinfo.PageSize, this.pageinfo.PageIndex, WhereString, " order by AddTime  desc ", " XYV_OnlineJoin ", "ID,Title,AddTime,HasReply,Title,UI_LinkMan,UI_Name,InfoLinkMan,InfoConpanyName", " ID ");
        }
        /// <summary>
        /// Builds a comma-separated list of the ids that parse as long and belong to the user as
        /// receiver or sender, running one row count per id. Other ids are dropped silently:
        /// "4,x,9" with only 9 owned gives "9". Duplicates are kept, so "9,9" stays "9,9".
        /// </summary>
        private string OwnedIds(string ids)
        {
            string owned = "";
            string uid = this.userinfo.userid.ToString();
            foreach (string s in ids.Split(','))
            {
                long id;
                if (long.TryParse(s.Trim(), out id) && Function.GetRows(" XYV_OnlineJoin ", "ID", " where ID=" + id + " and (InfoUserID=" + uid + " or UserID=" + uid + ")") > 0)
                {
                    owned = owned + (owned == "" ? "" : ",") + id;
                }
            }
            return owned;
        }
    }
}
