/*
 * Lists the n_AnomulyNewsInfo records ten per page, newest ID first, and lets a manager toggle
 * each record's recommended flag or delete the checked records. BindData is the only loader: the
 * first load, each pager change and each toggle all go through it, while a delete reloads the
 * whole page by redirect. The flag's state is held only in the text of the link in column 5.
 * RowDataBound writes that text and RowCommand reads it back, so both must agree on the column and
 * on the two tooltip strings.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DRALEVIA.Business;
using DRALEVIA.Core;
using DRALEVIA.Model;

/// <summary>
/// 文章管理列表信息
/// </summary>
public partial class xymanage_news_AnomulyNewsList : DRALEVIA.Web.BasePage.ManagePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Checks the user's permission for this table before anything else runs.
        CheckUserState("n_AnomulyNewsInfo");
        if (!IsPostBack)
        {
            // del() runs in the browser first, and if it returns false the delete is not posted.
            this.lnkDel.Attributes.Add("onclick", "javascript:return del();");
            page1.PageSize = 10;
            BindData();
        }
    }

    /// <summary>
    /// 绑定行业新闻
    /// </summary>
    private void BindData()
    {
        string WheresStr = " where 1=1";
        // The total is counted with the same where clause as the page query, so the pager's page
        // count matches the rows fetched.
        page1.RecTotal = Function.GetRows("n_AnomulyNewsInfo", "AI_ID", WheresStr);

        DataTable newdt = Function.GetPages(page1.PageSize, page1.CurPage, WheresStr, "Order by AI_ID desc", "n_AnomulyNewsInfo", "AI_ID,AI_Title,AI_Link,AI_IsCommend,AI_AddTime", "AI_ID");

        if (newdt.Rows.Count > 0)
        {
            this.gvlist.DataSource = newdt;
            this.gvlist.DataBind();
        }
        else
        {
            // With no rows, binding without a data source empties the grid, and the message says
            // there is no data.
            this.gvlist.DataBind();
            lblMessage.Text = "没有相关数据";
        }
    }

    /// <summary>
    /// 分页绑定
    /// </summary>
    private void Page1_PageChanged(object sender, EventArgs e)
    {
        BindData();
    }
    protected override void OnInit(EventArgs e)
    {
        this.Load += new System.EventHandler(this.Page_Load);
        this.page1.PageChanged += new xymanage_UserControl_page.EventHandler(Page1_PageChanged);
        base.OnInit(e);
    }


    /// <summary>
    /// 行操作事件绑定
    /// </summary>
    protected void gvlist_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        AnomulyNews newsHandle = new AnomulyNews();
        // CommandArgument holds the row index within the current page, which is also the index
        // into DataKeys.
        int index = System.Convert.ToInt32(e.CommandArgument);
        long id = System.Convert.ToInt64(gvlist.DataKeys[index].Value);

        switch (e.CommandName)
        {
            case "SetIsCommend":
                LinkButton lnkBtn = (LinkButton)gvlist.Rows[index].Cells[5].Controls[0];
                // The link shows COMMEND_TOOLTIP when the record is recommended, so a click clears
                // the flag, while UNCOMMEND_TOOLTIP sets it. Any other text changes nothing, but
                // the grid is still rebound.
                if (lnkBtn.Text == COMMEND_TOOLTIP)
                {
                    newsHandle.SetIsCommend(id, false);
                }
                else if (lnkBtn.Text == UNCOMMEND_TOOLTIP)
                {
                    newsHandle.SetIsCommend(id, true);
                }

                this.BindData();
                break;
        }
    }

    /// <summary>
    /// 数据绑定控制
    /// </summary>
    protected void gvlist_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            LinkButton lnkBtn = (LinkButton)e.Row.Cells[5].Controls[0];
            // Column 5 is bound to AI_IsCommend, so the link first carries the raw value "True" or
            // "False". That value is replaced here with the tooltip that RowCommand later
            // compares.
            if (lnkBtn.Text.ToLower() == "true")//是否推荐
            {
                lnkBtn.Text = COMMEND_TOOLTIP;
            }
            else
            {
                lnkBtn.Text = UNCOMMEND_TOOLTIP;
            }
        }
    }

    protected void lnkDel_Click(object sender, EventArgs e)
    {
        AnomulyNews newsHandle = new AnomulyNews();
        string del = "";
        foreach (GridViewRow gr in gvlist.Rows)
        {
            if (((System.Web.UI.WebControls.CheckBox)gr.FindControl("chkExport")).Checked)
            {
                // Builds a list such as ",12,7", and the leading comma is removed below to give
                // "12,7". If no box is checked, an empty string reaches Delete.
                del += "," + gvlist.DataKeys[gr.DataItemIndex].Value.ToString();
            }
        }
        if (del.IndexOf(",") == 0) del = del.Substring(1);
        int result = newsHandle.Delete(del);
        // Any non-negative result counts as success, and the redirect reloads the list.
        if (result >= 0)
        {
            Response.Redirect("AnomulyNewsList.aspx");
        }
        else
        {
            ClientScript.RegisterClientScriptBlock(this.GetType(), "01", "<script>alertmsg(\"删除失败,可重新操作.\",\"AnomulyNewsList.aspx\")</script>");
        }
    }

    protected string GetAddTime(string addtime)
    {
        // Null or empty values show as blank, and any other value must parse as a date or Convert
        // throws.
        if (string.IsNullOrEmpty(addtime)) return "";
        return Convert.ToDateTime(addtime).ToShortDateString();
    }
}
