/*
 * Admin page for auditing one show-info record. The first load reads the record by SHI_ID. It
 * fills the labels and copies the record, audit, submitter and email ids into hidden fields,
 * because the postback handlers read them from there. The approve button and the reject button
 * each update the existing audit entry when an audit id was found, and otherwise add a new one.
 * Reject also charges penalties chosen by radio button, using amounts from the first FaithSet row.
 * Both buttons notify the submitter by site message and email, each gated by a webInfo switch, and
 * return to ShowInfoList.aspx with the backURL query appended.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DRALEVIA.Business;
using DRALEVIA.Web.BasePage;
using DRALEVIA.Core;

public class xymanage_ShowInfoManage_ShowInfoShow : ManagePage
{
    protected HtmlForm form1;
    protected HtmlGenericControl caption;
    protected System.Web.UI.WebControls.Label lbtitle;
    protected System.Web.UI.WebControls.Label lbuname;
    protected System.Web.UI.WebControls.Label lbcontent;
    protected System.Web.UI.WebControls.Label lbbegintime;
    protected System.Web.UI.WebControls.Label lbendtime;
    protected System.Web.UI.WebControls.Label lbctname;
    protected System.Web.UI.WebControls.Label lbplace;
    protected System.Web.UI.WebControls.Label lbsponsor;
    protected System.Web.UI.WebControls.Label lbundertake;
    protected System.Web.UI.WebControls.Label lbcoorganizor;
    protected System.Web.UI.WebControls.Label lbaddtime;
    protected System.Web.UI.WebControls.Label lblMessage;
    protected Button btAuditing;
    protected HtmlInputButton btcancel;
    protected RadioButton rbnoerror;
    protected RadioButton rbcommonerror;
    protected RadioButton rbgravenesserror;
    protected HtmlTextArea taadvice;
    protected HtmlTextArea tareason;
    protected Button btadd;
    protected HtmlInputHidden hdCIID;
    protected HtmlInputHidden hdAID;
    protected HtmlInputHidden U_ID;
    protected HtmlInputHidden Email;

    protected void Page_Load(object sender, EventArgs e)
    {
        CheckUserState("i_ShowInfo");
        if (!IsPostBack)
        {
            if (Request.QueryString["SHI_ID"] != null)
            {
                // Convert.ToInt64 throws on a non-numeric SHI_ID; an id of 0 or less leaves the
                // page unbound.
                long sid = Convert.ToInt64(Request.QueryString["SHI_ID"].ToString());
                if (sid > 0)
                {
                    BindData(sid);
                }
            }
        }
    }
    #region 绑定数据
    private void BindData(long ciid)
    {

        hdCIID.Value = ciid.ToString();
        Show bll = new Show();
        // The filter is built from a long, so only digits reach the SQL text.
        string strWhere = " Where SHI_ID =" + ciid.ToString();
        DataTable dt = bll.GetDataTable(strWhere, "");
        if (dt.Rows.Count > 0)
        {
            lbtitle.Text = dt.Rows[0]["SHI_Title"].ToString();
            lbcontent.Text = dt.Rows[0]["SHI_Content"].ToString();
            // Database nulls turn into "" through ToString, so these checks leave the hidden field
            // empty for a null column.
            if (dt.Rows[0]["U_Email"].ToString() != "")
            {
                Email.Value = dt.Rows[0]["U_Email"].ToString();
            }
            if (dt.Rows[0]["U_ID"].ToString() != "")
            {
                U_ID.Value = dt.Rows[0]["U_ID"].ToString();
            }
            lbuname.Text = dt.Rows[0]["UI_Name"].ToString();
            // Dates are shown in short form; a null date shows as an empty label.
            if (dt.Rows[0]["SHI_BeginTime"].ToString() != "")
                lbbegintime.Text = Convert.ToDateTime(dt.Rows[0]["SHI_BeginTime"]).ToShortDateString();
            else
            {
                lbbegintime.Text = "";
            }
            if (dt.Rows[0]["SHI_EndTime"].ToString() != "")
                lbendtime.Text = Convert.ToDateTime(dt.Rows[0]["SHI_EndTime"]).ToShortDateString();
            else
            {
                lbendtime.Text = "";
            }
            lbctname.Text = dt.Rows[0]["SHT_Name"].ToString();
            lbplace.Text = dt.Rows[0]["SHI_Place"].ToString();

            lbsponsor.Text = dt.Rows[0]["SHI_Sponsor"].ToString();

            lbundertake.Text = dt.Rows[0]["SHI_Undertake"].ToString();
            lbcoorganizor.Text = dt.Rows[0]["SHI_Coorganizor"].ToString();
            if (dt.Rows[0]["A_ID"].ToString() != "")
            {
                hdAID.Value = dt.Rows[0]["A_ID"].ToString();
            }
            if (dt.Rows[0]["SHI_AddTime"].ToString() != "")
                lbaddtime.Text = Convert.ToDateTime(dt.Rows[0]["SHI_AddTime"]).ToShortDateString();
            else
            {
                lbaddtime.Text = "";
            }
            if (dt.Rows[0]["A_ID"] != null)
            {
                hdAID.Value = dt.Rows[0]["A_ID"].ToString();
            }
            try
            {
                // Convert.ToBoolean throws on a null A_IsAudited, as for a record with no audit
                // entry yet, and the catch then shows UNCHECK_TOOLTIP.
                bool result = Convert.ToBoolean(dt.Rows[0]["A_IsAudited"]); //取得该信息审核状态
                if (result)
                {
                    lblMessage.Text = "审核通过";
                    // An already approved record cannot be approved again from this page.
                    btAuditing.Enabled = false;
                }
                else if (!result)
                {
                    lblMessage.Text = "审核未通过";
                }
            }
            catch
            {
                lblMessage.Text = UNCHECK_TOOLTIP;
            }
        }
    }
    #endregion
    protected void btAuditing_Click(object sender, EventArgs e)
    {
        int isauditing;
        Show bll = new Show();
        // A non-empty hdAID means an audit entry exists and is updated; otherwise a new approved
        // entry is added for hdCIID.
        if (hdAID.Value != "")
        {
            isauditing = bll.SetIsAuditing(Convert.ToInt64(hdAID.Value), Convert.ToInt64(hdCIID.Value), true, "", "");
            // A negative result is failure. The submitter is notified in both outcomes before the
            // alert or redirect.
            if (isauditing < 0)
            {
                if (U_ID.Value != "")
                {
                    SendMessage(Convert.ToInt64(U_ID.Value));
                }
                if (Email.Value != "")
                {
                    SendEmail(lbtitle.Text, Email.Value);
                }
                // The alert's return link is escaped for the script string, while the
                // Response.Redirect target below uses backURL unchanged.
                ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"审核失败！\",\"ShowInfoList.aspx?" + ScriptString(XYRequest.GetQueryString("backURL")) + "\")</script>");
                return;
            }
            else
            {
                if (U_ID.Value != "")
                {
                    SendMessage(Convert.ToInt64(U_ID.Value));
                }
                if (Email.Value != "")
                {
                    SendEmail(lbtitle.Text, Email.Value);
                }
                Response.Redirect("ShowInfoList.aspx?" + XYRequest.GetQueryString("backURL"));
                return;
            }

        }
        else
        {
            isauditing = bll.AddIsAditing(Convert.ToInt64(hdCIID.Value), true, "", "");

            if (isauditing < 0)
            {
                if (U_ID.Value != "")
                {
                    SendMessage(Convert.ToInt64(U_ID.Value));
                }
                if (Email.Value != "")
                {
                    SendEmail(lbtitle.Text, Email.Value);
                }
                ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"审核失败！\",\"ShowInfoList.aspx?" + ScriptString(XYRequest.GetQueryString("backURL")) + "\")</script>");
                return;
            }
            else
            {
                if (U_ID.Value != "")
                {
                    SendMessage(Convert.ToInt64(U_ID.Value));
                }
                if (Email.Value != "")
                {
                    SendEmail(lbtitle.Text, Email.Value);
                }
                Response.Redirect("ShowInfoList.aspx?" + XYRequest.GetQueryString("backURL"));
                return;
            }
        }

    }
    protected void btadd_Click(object sender, EventArgs e)
    {
        int isauditing; Show bll = new Show();
        if (hdAID.Value != "")
        {
            // Rejection saves the trimmed reason and advice with the audit entry.
            isauditing = bll.SetIsAuditing(Convert.ToInt64(hdAID.Value), Convert.ToInt64(hdCIID.Value), false, tareason.Value.Trim(), taadvice.Value.Trim());
            if (isauditing < 0)
            {
                ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"操作失败！\",\"" + ScriptString(XYRequest.GetQueryString("backURL").ToString()) + "\")</script>");
            }
            else
            {
                DRALEVIA.Business.UserReg Bllerr = new UserReg();

                FaithSet fSet = new FaithSet();
                // Penalty amounts come only from row 0; with an empty table, no deduction is made
                // but the error count is still raised.
                DataTable dtFSet = fSet.GetDataTable();
                // A common error needs a submitter id. It deducts BF_ErrMoney as an int and
                // BF_ErrFath, and adds one to the common-error count.
                if (rbcommonerror.Checked && U_ID.Value != "")
                {
                    DRALEVIA.Business.UserFictitiouCount bllCount = new UserFictitiouCount();
                    if (dtFSet.Rows.Count > 0)
                    {
                        if (dtFSet.Rows[0]["BF_ErrMoney"].ToString() != "")
                        {
                            bllCount.DeductUserUUFictitiouCount(Convert.ToInt64(U_ID.Value), Convert.ToInt32(dtFSet.Rows[0]["BF_ErrMoney"].ToString()));
                        }

                        if (dtFSet.Rows[0]["BF_ErrFath"].ToString() != "")
                        {
                            Bllerr.DeductFaithMongy(Convert.ToInt64(U_ID.Value), Convert.ToInt32(dtFSet.Rows[0]["BF_ErrFath"].ToString()));
                        }
                    }
                    Bllerr.AddUserCommonErr(Convert.ToInt64(U_ID.Value), 1);
                }
                else if (rbgravenesserror.Checked)
                {
                    DRALEVIA.Business.UserFictitiouCount bllCount = new UserFictitiouCount();
                    if (dtFSet.Rows.Count > 0)
                    {
                        if (dtFSet.Rows[0]["BF_Fath"].ToString() != "")
                        {
                            Bllerr.DeductFaithMongy(Convert.ToInt64(U_ID.Value), Convert.ToInt32(dtFSet.Rows[0]["BF_Fath"].ToString()));
                        }

                        if (dtFSet.Rows[0]["BF_Money"].ToString() != "")
                        {
                            bllCount.DeductUserUUFictitiouCount(Convert.ToInt64(U_ID.Value), Convert.ToDecimal(dtFSet.Rows[0]["BF_Money"].ToString()));
                        }
                    }
                    Bllerr.AddUserMaliceErr(Convert.ToInt64(U_ID.Value), 1);
                }
                // With "no error" checked, neither branch runs and only the notifications are
                // sent.
                if (U_ID.Value != "")
                {
                    SendMessage(Convert.ToInt64(U_ID.Value));
                }
                if (Email.Value != "")
                {
                    SendEmail(lbtitle.Text, Email.Value);
                }
                Response.Redirect("ShowInfoList.aspx?" + XYRequest.GetQueryString("backURL").ToString());
                return;
            }

        }
        else
        {
            // With no existing audit entry, a new rejected entry is added carrying the same reason
            // and advice.
            isauditing = bll.AddIsAditing(Convert.ToInt64(hdCIID.Value), false, tareason.Value.Trim(), taadvice.Value.Trim());

            if (isauditing < 0)
            {
                ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"操作失败！\",\"ShowInfoList.aspx?" + ScriptString(XYRequest.GetQueryString("backURL").ToString()) + "\")</script>");
            }
            else
            {
                // In this branch the notifications are sent before the penalties are applied.
                if (U_ID.Value != "")
                {
                    SendMessage(Convert.ToInt64(U_ID.Value));
                }
                if (Email.Value != "")
                {
                    SendEmail(lbtitle.Text, Email.Value);
                }
                DRALEVIA.Business.UserReg Bllerr = new UserReg();
                FaithSet fSet = new FaithSet();
                DataTable dtFSet = fSet.GetDataTable();
                if (rbcommonerror.Checked)
                {
                    DRALEVIA.Business.UserFictitiouCount bllCount = new UserFictitiouCount();
                    if (dtFSet.Rows.Count > 0)
                    {
                        if (dtFSet.Rows[0]["BF_ErrMoney"].ToString() != "")
                        {
                            bllCount.DeductUserUUFictitiouCount(Convert.ToInt64(U_ID.Value), Convert.ToInt32(dtFSet.Rows[0]["BF_ErrMoney"].ToString()));
                        }

                        if (dtFSet.Rows[0]["BF_ErrFath"].ToString() != "")
                        {
                            Bllerr.DeductFaithMongy(Convert.ToInt64(U_ID.Value), Convert.ToInt32(dtFSet.Rows[0]["BF_ErrFath"].ToString()));
                        }
                    }
                    Bllerr.AddUserCommonErr(Convert.ToInt64(U_ID.Value), 1);
                }
                else if (rbgravenesserror.Checked)
                {
                    DRALEVIA.Business.UserFictitiouCount bllCount = new UserFictitiouCount();
                    if (dtFSet.Rows.Count > 0)
                    {
                        if (dtFSet.Rows[0]["BF_Fath"].ToString() != "")
                        {
                            Bllerr.DeductFaithMongy(Convert.ToInt64(U_ID.Value), Convert.ToInt32(dtFSet.Rows[0]["BF_Fath"].ToString()));
                        }

                        if (dtFSet.Rows[0]["BF_Money"].ToString() != "")
                        {
                            bllCount.DeductUserUUFictitiouCount(Convert.ToInt64(U_ID.Value), Convert.ToDecimal(dtFSet.Rows[0]["BF_Money"].ToString()));
                        }
                    }

                    Bllerr.AddUserMaliceErr(Convert.ToInt64(U_ID.Value), 1);
                }
                Response.Redirect("ShowInfoList.aspx?" + XYRequest.GetQueryString("backURL").ToString());
                return;
            }

        }
    }
    #region 发送即使消息
    /// <summary>
    /// 发送即时消息
    /// </summary>
    /// <param name="U_ID"></param>
    private void SendMessage(long U_ID)
    {
        // Does nothing unless site settings enable audit messages.
        if (webInfo.IsAuditingInfoMessage)
        {
            DRALEVIA.Model.MessageInfo messInfo = new DRALEVIA.Model.MessageInfo();

            DRALEVIA.Business.Message bllmess = new Message();
            messInfo.M_Adress = "";
            messInfo.M_CompanyName = "";
            messInfo.M_Email = "";
            messInfo.M_FFHM = "";
            messInfo.M_FGH = "";
            messInfo.M_FHM = "";
            messInfo.M_FQH = "";
            messInfo.M_HasReply = false;
            messInfo.M_Moblie = "";
            messInfo.M_PFHao = "";
            messInfo.M_PHMa = "";
            messInfo.M_Phone = "";
            messInfo.M_PQHao = "";
            // The title and body are fixed texts from the site settings; no detail of the record
            // is included.
            messInfo.M_RecverType = "administrator";
            messInfo.M_Restore = false;
            messInfo.M_SenderType = "user";
            messInfo.M_Title = webInfo.AuditingInfoMessageTitle;
            messInfo.M_Content = webInfo.AuditingUserMessageContent;
            messInfo.M_UserName = "";
            messInfo.M_UserType = false;
            // U_ID here is the long parameter, which hides the hidden-field member of the same
            // name; the recipient is UR_ID.
            messInfo.U_ID = -1;
            messInfo.UR_ID = U_ID;
            bllmess.Insert(messInfo);
        }

    }
    #endregion
    #region 发送邮件

    /// <summary>
    /// 发送邮件
    /// </summary>
    private void SendEmail(string title, string Email)
    {
        // Does nothing unless site settings enable audit emails. The Email parameter hides the
        // hidden-field member.
        if (webInfo.IsAuditingInfoEmail)
        {
            string Body;
            string Subject = "商业信息审核报告";

            // Each placeholder in oldValues is replaced by the newValues entry at the same index.
            // The login link is the domain, "login." and the page suffix joined with no separator
            // added.
            string[] newValues = new string[] { webInfo.WebName, webInfo.WebDomain, title, webInfo.WebDomain + "login." + webInfo.StaticPageSuffix };
            string[] oldValues = new string[] { "{$WI_Name$}", "{$WI_url$}", "{$title$}", "{$pdateurl$}" };
            Body = TemplateEmail.GetContent(newValues, oldValues, "/templateEmail/AuditingInfo.htm");
            // A body of "-1" skips sending.
            if (Body != "-1") { DRALEVIA.Business.Utils.SendMail(Email, Subject, Body); }
        }
    }
    #endregion
    private static string ScriptString(string value)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        foreach (char c in value ?? "")
        {
            if (c == '\\' || c == '"' || c == '\'' || c == '<' || c == '>' || c == '&' || c < ' ' || c == '\u2028' || c == '\u2029')
                sb.AppendFormat("\\u{0:x4}", (int)c);
            else
                sb.Append(c);
        }
        return sb.ToString();
    }
    protected void btcancel_ServerClick(object sender, EventArgs e)
    {
        // Returns to the list with the caller's query when backURL is set, otherwise to the plain
        // list.
        if (XYRequest.GetQueryString("backURL").ToString() != "")
        {
            Response.Redirect("ShowInfoList.aspx?" + XYRequest.GetQueryString("backURL").ToString());
        }
        else
        {
            Response.Redirect("ShowInfoList.aspx");
        }
    }
}
