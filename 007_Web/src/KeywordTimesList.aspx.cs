/*
 * Shows keyword bidding batches from the XYV_KeywordTimes view in a paged grid, filtered by an
 * optional id query value and by the ddlSort choice, and lets an administrator delete batches or
 * end one. Page_Load checks the user, restores page and sort from the query string, then calls
 * BindData, which the pager and the sort list also rerun. BindData assigns backURL before binding,
 * and SetUrl reads it when building edit links. Ending a batch calls the business layer, parses
 * its result string per user, notifies each listed user through SendMessage and SendEmail, then
 * shows a summary alert.
 */
using System;
using DRALEVIA.Core;
using System.Data;
using DRALEVIA.Model;
using DRALEVIA.Business;
using System.Web.UI.WebControls;

public partial class xymanage_KeyWord_KeywordTimesList : DRALEVIA.Web.BasePage.ManagePage
{





    protected void Page_Load(object sender, EventArgs e)
    {

        // Runs on every request, postbacks included, before any data is loaded.
        CheckUserState("bid");
        if (!IsPostBack)
        {

            // A missing page value falls back to 0 and is ignored, so the pager keeps its own
            // current page.
            if (XYRequest.GetQueryInt("page", 0) > 0)
            {
                page1.CurPage = XYRequest.GetQueryInt("page", 0);
            }
            if (!XYRequest.GetQueryString("Sort").Equals(""))
            {
                // Restoring the sort here lets the backURL built in BindData carry the same page
                // and sort back to this list.
                ddlSort.Text = XYRequest.GetQueryString("Sort");
            }
            // Must be set before BindData, because GetPages reads PageSize.
            page1.PageSize = 10;
            BindData();
            // The postback runs only if the client del() function returns true, since a false
            // return from onclick cancels it.
            lnkDel.Attributes.Add("onclick", "javascript:return del();");
        }
    }
    /// <summary>
    /// 
    /// 绑定代码
    /// 
    /// </summary>
    private void BindData()
    {
        // For page 3 and sort 1 this escapes "KeyWordTimesList.aspx?page=3&Sort=1", so the edit
        // page can return to the same view.
        backURL = DRALEVIA.Core.Utils.JSEscape("KeyWordTimesList.aspx?page=" + page1.CurPage.ToString() + "&Sort=" + ddlSort.Text);



        string sqlText = "";
        if (Request.QueryString["id"] != null)
        {
            long kiId;
            // TryParse leaves kiId at 0 on non-numeric input, so such an id filters on KI_ID = 0.
            long.TryParse(Request.QueryString["id"].ToString(), out kiId);
            sqlText = " where KI_ID = " + kiId.ToString();
        }
        else
        {
            // "1=1" lets each later filter start with " and" whether or not an id filter exists.
            sqlText = " where 1=1";
        }
        // The short date text depends on the server culture and is compared as a literal against
        // the view's time columns.
        string strTime = System.DateTime.Now.ToShortDateString();
        // Sort 1 keeps batches ending after today, and sort 2 keeps those whose put period spans
        // today. Any other value adds no filter.
        if (ddlSort.SelectedValue == "1")
        {
            sqlText += " and KT_EndTime >'" + strTime + "'";
        }
        if (ddlSort.SelectedValue == "2")
        {
            sqlText += " and KT_PutEndTime >'" + strTime + "' and KT_PutTime <'" + strTime + "'";
        }
        // The count uses the same where-clause as the page query, so the pager's total matches the
        // rows shown.
        page1.RecTotal = Function.GetRows("XYV_KeywordTimes", "KT_ID", sqlText);

        DataTable dt;

        // Fetches one page of PageSize rows, newest KT_ID first.
        dt = Function.GetPages(page1.PageSize, page1.CurPage, sqlText, " Order by KT_ID DESC", " XYV_KeywordTimes", " * ", "KT_ID");




        if (dt.Rows.Count > 0)
        {
            lblMessage.Text = "";
            gvlist.DataSource = dt;
            gvlist.DataBind();

        }
        else
        {
            lblMessage.Text = "没有相关信息!";
            // Binding with no source set leaves the grid empty while the message is shown.
            gvlist.DataBind();
        }


    }

    /// <summary>
    /// 获取竞价状态
    /// </summary>
    protected string GetState(object begintime, object endtime, object endsign)
    {
        // DBNull.ToString() gives an empty string, so a null database time returns the error text
        // here.
        if (string.IsNullOrEmpty(begintime.ToString()) || string.IsNullOrEmpty(endtime.ToString()))
        {
            return "错误.";
        }
        // A true end flag means the batch has ended whatever the dates are. A false flag falls
        // through to the date comparison.
        if (!object.Equals(null, endsign) && !Convert.IsDBNull(endsign))
        {
            if (Convert.ToBoolean(endsign))
            {
                return "竞价结束";
            }
            else
            {
                // CompareTo is negative when now is earlier. With begin yesterday and end
                // tomorrow, tag1 < 0 and tag2 > 0 give the "bidding in progress" text. If now
                // equals the begin time, tag2 is 0 and the batch counts as not started.
                int tag1 = System.DateTime.Now.CompareTo(Convert.ToDateTime(endtime));
                int tag2 = System.DateTime.Now.CompareTo(Convert.ToDateTime(begintime));
                if (tag1 < 0)
                {
                    if (tag2 > 0)
                    {
                        return "正在竞价";
                    }
                    else
                    {
                        return "竞价未开始";
                    }
                }
                else
                {
                    return "竞价结束";
                }


            }
        }

        // Reached when endsign is null or DBNull, and uses the same rules as the false-flag
        // branch.
        int t1 = System.DateTime.Now.CompareTo(Convert.ToDateTime(endtime));
        int t2 = System.DateTime.Now.CompareTo(Convert.ToDateTime(begintime));
        if (t1 < 0)
        {
            if (t2 > 0)
            {
                return "正在竞价";
            }
            else
            {
                return "竞价未开始";
            }
        }
        else
        {
            return "竞价结束";
        }
    }
    /// <summary>
    /// 设置最后出价
    /// </summary>
    protected string GetEndPrice(string price)
    {
        if (string.IsNullOrEmpty(price))
        {
            return "暂无";
        }
        // Only this four-decimal zero text counts as no price. Other zero forms such as "0" go on
        // to GetMoney.
        if (price == "0.0000")
        {
            return "暂无";
        }
        else
        {
            return DRALEVIA.Core.Utils.GetMoney(price);
        }
    }
    /// <summary>
    /// 
    /// 删除
    /// 
    /// </summary>
    protected void lnkDel_Click(object sender, EventArgs e)
    {
        KeywordTimes bll = new KeywordTimes();
        string str = "";
        string msg = "";
        foreach (GridViewRow row in gvlist.Rows)
        {
            // Each checked row's key goes into one of two comma lists. Batches with a positive
            // GetEstate go into msg and are kept, and the rest go into str for deletion.
            CheckBox chk = (CheckBox)row.FindControl("chkExport");
            if (chk.Checked)
            {
                Int64 ktid = Convert.ToInt32(gvlist.DataKeys[row.DataItemIndex].Value);
                int estate = bll.GetEstate(ktid);
                if (estate > 0)
                {
                    msg += "," + gvlist.DataKeys[row.DataItemIndex].Value.ToString();
                }
                else
                {


                    str += "," + gvlist.DataKeys[row.DataItemIndex].Value.ToString();
                }
            }
        }

        // Drops the leading comma, so ",5,9" becomes "5,9".
        if (str.IndexOf(",") == 0)
        {
            str = str.Substring(1);
        }

        if (msg.IndexOf(",") == 0)
        {
            msg = msg.Substring(1);
        }

        // Delete is called even when str is empty, for example when every checked batch is in use.
        // Any result of 0 or more counts as success.
        int result = bll.Delete(str);
        if (result >= 0)
        {
            if (msg == "")
            {
                Alert("删除成功.", "KeywordTimesList.aspx");
            }
            else
            {
                Alert("部分删除成功,编号为 " + msg + " 的竞价批次正在使用中,禁止删除.", "KeywordTimesList.aspx");
            }
        }
        else
        {
            if (msg == "")
            {
                Alert("删除失败,可重新操作.", "KeywordTimesList.aspx");
            }
            else
            {
                // This branch alerts without a redirect URL, unlike the other three.
                Alert("删除失败,编号为 " + msg + " 的竞价批次正在使用中,禁止删除.");
            }
        }
    }
    /// <summary>
    /// 
    /// 新增对象
    /// 
    /// </summary>
    protected void lnkAdd_Click(object sender, EventArgs e)
    {
        Response.Redirect("KeywordTimesInfo.aspx");
    }
    /// <summary>
    /// 绑定数据事件
    /// </summary>
    protected void gvlist_RowDataBound(object sender, GridViewRowEventArgs e)
    {

        if (e.Row.RowType == DataControlRowType.DataRow)
        {

            e.Row.Attributes.Add("onmouseover", "javascript:__XY_GV_Row_MouseOver(this)");
            e.Row.Attributes.Add("onmouseout", "javascript:__XY_GV_Row_MouseOut(this);");
            // Cell indexes 4, 5 and 9 are fixed positions. Reordering the grid columns changes
            // which cells are read and written.
            if (!string.IsNullOrEmpty(e.Row.Cells[4].Text))
            {
                e.Row.Cells[4].Text = DRALEVIA.Core.Utils.GetMoney(e.Row.Cells[5].Text);
            }
            // The second data key is the end flag. "false" offers the end action, "true" disables
            // the link, and any other value keeps the link's default text.
            LinkButton lb = (LinkButton)e.Row.Cells[9].Controls[0];
            //判断状态
            if (gvlist.DataKeys[e.Row.RowIndex][1].ToString().ToLower() == "false")
            {
                lb.Text = "点此结束";
            }
            else if (gvlist.DataKeys[e.Row.RowIndex][1].ToString().ToLower() == "true")
            {
                lb.Text = "已经结束";
                lb.Enabled = false;
            }

        }
    }
    /// <summary>
    /// The pager has already updated CurPage when it raises this, so rebinding shows the new page.
    /// </summary>
    private void Page1_PageChanged(object sender, EventArgs e)
    {
        BindData();
    }


    /// <summary>
    /// Both handlers are attached before base.OnInit, so they are in place before the Load and
    /// pager events can fire.
    /// </summary>
    protected override void OnInit(EventArgs e)
    {
        // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
        this.Load += new System.EventHandler(this.Page_Load);

        page1.PageChanged += new xymanage_UserControl_page.EventHandler(Page1_PageChanged);
        base.OnInit(e);
    }
    protected void gvlist_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        string strLog = "";
        KeywordTimes bll = new KeywordTimes();
        // CommandArgument holds the row index, and the first data key at that index is KT_ID.
        int index = Convert.ToInt32(e.CommandArgument);
        string ktid = gvlist.DataKeys[index][0].ToString();
        // The batch title is put into the notification text. It stays empty when no batch is
        // found.
        KeywordTimesInfo model = bll.GetItem(Convert.ToInt64(ktid));
        //如果竞价批次标题不为空,则记录在日志中
        if (!object.Equals(null, model))
        {
            strLog = model.KT_Title;
        }
        if (e.CommandName == "end")
        {
            string result = "";
            DRALEVIA.Business.UserInfo user = new DRALEVIA.Business.UserInfo();
            DRALEVIA.Model.UserInfo model1 = new DRALEVIA.Model.UserInfo();
            //执行存储过程.1:结束竞价 2:对账户余额不足的用户发送邮件告知.3:对竞价成功的用户发送信息告知.
            int endTag = bll.SetKeywordTimesEnd(Convert.ToInt64(ktid), ref result);
            //是否存在扣费不足的用户,是用于记录的.
            string userFail = "";
            //记录是否邮件发送失败的.
            string userEmailFail = "";
            // Collects notes on entries flagged -2 as the same user.
            string pt = "";
            if (!result.Equals(""))
            {
                // Entries are split by '|' and each holds "userId$code". For "12$0|15$-1", user 12
                // gets the success notice and user 15 gets the low-balance notice.
                string[] arr0 = result.Split('|');
                for (int p = 0; p < arr0.Length; p++)
                {
                    string[] arr = arr0[p].Split('$');
                    //0余额不足,发送邮箱
                    if (arr[1] == "-1")
                    {
                        long s = Convert.ToInt64(arr[0].ToString());
                        model1 = user.GetItem(s);
                        if (!object.Equals(null, model1))
                        {
                            string email = model1.UI_Email;
                            string title = "尊敬的会员(" + model1.UI_Name.ToString() + "),你好.";
                            string cont = "尊敬的会员(" + model1.UI_Name.ToString() + "),你好.你所参与的批次为" + strLog + "关键字竞价,因您的帐户余额不足,没有成功.请尽快对账户充值.欢迎下次竞价。";
                            //发送短信
                            SendMessage(s, title, cont.ToString());
                            bool ss = SendEmail(title, email, cont);
                            if (!ss)
                            {
                                // Every low-balance user is recorded whether or not the mail went
                                // out. Successful users are recorded only when their mail fails.
                                userEmailFail = userEmailFail + ";" + "编号为" + s + "的用户帐户余额不足,提示邮件发送失败.<br />";
                            }
                            else
                            {
                                userEmailFail = userEmailFail + ";" + "编号为" + s + "的用户帐户余额不足,提示邮件已成功发送.<br />";
                            }
                        }
                    }
                    else if (arr[1] == "0")
                    {
                        long s = Convert.ToInt64(arr[0].ToString());
                        model1 = user.GetItem(s);   //获取用户的基本信息
                        if (!object.Equals(null, model1))
                        {
                            string email = model1.UI_Email;
                            string title = "尊敬的会员(" + model1.UI_Name.ToString() + "),你好.";
                            string cont = "尊敬的会员(" + model1.UI_Name.ToString() + "),你好.恭喜你:你所参与的批次为" + strLog + "关键字竞价竞价成功.我们将为你提供优质的排名服务,欢迎你下次继续竞价。";
                            SendMessage(s, title, cont.ToString());
                            bool ss = SendEmail(title, email, cont);
                            if (!ss)
                            {
                                userFail = userFail + ";" + "用户名为" + model1.UI_Name.ToString() + ",编号为" + s + "的用户竞价成功,提示邮件发送失败.<br />";
                            }
                        }
                    }
                    else if (arr[1] == "-2")
                    {
                        // The -2 note depends on the entry position. Index 1 notes that the second
                        // user equals the first. Index 2 either notes that the third equals the
                        // second, or, if a note already exists, that all three are the same.
                        if (p == 1)
                        {
                            pt = pt + "提示:U_ID2和U_ID1为同一用户";
                        }
                        else if (p == 2)
                        {
                            if (pt == "")
                            {
                                pt = pt + "提示:U_ID3和U_ID2为同一用户";
                            }
                            else
                            {
                                pt = "提示:U_ID1,U_ID2,U_ID3为同一用户";
                            }
                        }
                    }

                }

            }
            // All notifications have already been sent by this point, whatever the stored
            // procedure's result.
            if (endTag >= 0)
            {
                // Drops the leading separator from each accumulated list.
                if (userFail.IndexOf(";") == 0)
                {
                    userFail = userFail.Substring(1);
                }
                if (userEmailFail.IndexOf(";") == 0)
                {
                    userEmailFail = userEmailFail.Substring(1);
                }
                // Any low-balance user makes userEmailFail non-empty, so the detailed alert is
                // shown whenever one exists.
                if (userFail != "" || userEmailFail != "" || pt != "")
                {
                    Alert("设置竞价批次结束成功." + "<br /><br /> " + "部分提示如下:<br />" + userFail + "" + userEmailFail + "<br />" + pt, "KeywordTimesList.aspx");
                }
                else
                {
                    Alert("设置竞价批次结束成功." + "<br /> " + "竞价用户扣款成功,提示邮件并已发出.", "KeywordTimesList.aspx");
                }
            }
            else
            {
                Alert("设置竞价批次结束失败,可重新操作", "KeywordTimesList.aspx");
            }
        }
    }


    protected string SetUrl(object begintime, object ktid)
    {
        // The edit link is returned only while now is before the begin time. Otherwise "#" is
        // returned.
        if (string.IsNullOrEmpty(begintime.ToString()) || string.IsNullOrEmpty(ktid.ToString()))
        {
            return "#";
        }
        int t2 = System.DateTime.Now.CompareTo(Convert.ToDateTime(begintime));
        if (t2 < 0)
        {
            return "KeywordTimesInfo.aspx?id=" + ktid.ToString() + "&backURL=" + backURL;
        }
        else
        {
            return "#";
        }
    }
    /// <summary>
    /// 获取能否修改
    /// </summary>
    protected string SetText(object begintime)
    {
        if (string.IsNullOrEmpty(begintime.ToString()))
        {
            return "错误.";
        }
        // Uses the same comparison as SetUrl, so the link text and target always agree.
        int t2 = System.DateTime.Now.CompareTo(Convert.ToDateTime(begintime));
        if (t2 < 0)
        {
            return "点此编辑";
        }
        else
        {
            return "不可编辑";
        }
    }

    /// <summary>
    /// 短信通知.
    /// </summary>
    private void SendMessage(long U_ID, string title, string content)
    {
        // The stored message takes its title and content from webInfo's bid settings. It is
        // addressed to the given user through UR_ID, with U_ID fixed at 1.
        if (webInfo.IsBidMessage)
        {
            MessageInfo model = new MessageInfo();
            Message bll = new Message();
            model.M_Adress = "";
            model.M_CompanyName = "";
            model.M_Email = "";
            model.M_FHM = "";
            model.M_HasReply = false;
            model.M_Moblie = "";
            model.M_PHMa = "";
            model.M_RecverType = "administrator";
            model.M_Restore = false;
            model.M_SenderType = "user";
            model.M_Title = webInfo.BidMessageTitle.ToString();
            model.M_Content = webInfo.BidMessageContent.ToString();
            model.M_UserName = "";
            model.M_UserType = false;
            model.U_ID = 1;
            model.UR_ID = U_ID;
            bll.Insert(model);
        }
    }

    /// <summary>
    /// 发送邮件通知信息
    /// </summary>
    /// <param name="title">邮件标题</param>
    /// <param name="Email">接受人的邮箱地址.</param>
    /// <param name="content">邮件内容</param>
    private bool SendEmail(string title, string Email, string content)
    {
        System.Text.StringBuilder stnr = new System.Text.StringBuilder();
        // The setting is compared as lowercased text, so only a value that reads "true" enables
        // mail.
        if (webInfo.IsBidEmail.ToString().ToLower() == "true")
        {
            string[] htmlDM = null;
            string[] htmlCont = null;

            // Values pair by position with the placeholders below. For example, {$pdateurl$}
            // receives WebDomain + "login." + WebSuffix, so both arrays must keep the same order.
            htmlDM = new string[] { webInfo.WebName.ToString(),webInfo.WebDomain.ToString(),title,webInfo.WebDomain.ToString()+"login."+webInfo.WebSuffix.ToString(),content};
            htmlCont = new string[] { "{$WI_Name$}", "{$WI_url$}","{$title$}","{$pdateurl$}", "{$content$}"};
            string reStr = TemplateEmail.GetContent(htmlDM, htmlCont, "/templateEmail/AuditingInfo.htm");
            if (reStr != "-1")
            {
                return DRALEVIA.Business.Utils.SendMail(Email, title, reStr);
            }
        }
        // Also returned when mail is disabled or the template returns "-1", so callers record
        // those cases as send failures.
        return false;

    }

    protected void ddlSort_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Resets to page 1 because the new filter may have fewer pages than the current page
        // number.
        page1.CurPage = 1;
        lblMessage.Text = "";
        BindData();
    }

}
