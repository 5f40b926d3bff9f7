/*
 * Lists the bids placed in one keyword bidding batch, ten per page, highest amount first.
 * Page_Load checks the "bid" permission, sets the back button and, on first load, binds the batch
 * named by the KT_ID query value. The pager's PageChanged event rebinds from the same query value,
 * and OnInit wires both handlers.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.HtmlControls;  
using System.Web.UI.WebControls; 
using DRALEVIA.Core;
using DRALEVIA.Web.BasePage;
using DRALEVIA.Business;
using Utils = DRALEVIA.Core.Utils;
using DRALEVIA.Model;


public partial class xymanage_KeyWord_UsercontestTimesInfo : ManagePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        this.CheckUserState("bid");
        //返回地址.
        this.backURL = XYRequest.GetQueryString("backURL");
        if (this.backURL.Equals(string.Empty))
        {
            this.backURL = "KeywordTimesList.aspx";
        }
        this.btnback.Attributes.Add("onclick", "location='" + System.Web.HttpUtility.JavaScriptStringEncode(this.backURL) + "'");
        if (!IsPostBack)
        {
            if (Request.QueryString["KT_ID"]!=null)
            {
                long kitid = Convert.ToInt64(Request.QueryString["KT_ID"].ToString());

                this.page1.PageSize = 10;
              
                BindData(kitid);


            }
            else
            {
                Alert("请选择你要查看的竞价批次",backURL);
                return;
            }
        }

    }

    /// <summary>
    /// 绑定数据.
    /// </summary>
    /// <param name="ktid">竞价批次编号.</param>
    private void BindData(long ktid)
    {
        string andCondition =" where KT_ID =" + ktid.ToString();
        
        string order = " order by UT_Money desc";

        // The total goes to the pager first so it can settle CurPage before GetPages fetches that
        // page from the XYV_UserContestTimes view.
        this.page1.RecTotal = Function.GetRows("XYV_UserContestTimes", "UT_ID", andCondition);
        DataTable dt = Function.GetPages(this.page1.PageSize, this.page1.CurPage,
            andCondition, order, "XYV_UserContestTimes", "UT_ID,KI_Name,KT_Title,UI_Name,UT_Time,KT_ID,UT_Money,UT_Counts", "UT_ID");
        if (dt.Rows.Count > 0)
        {
            lblMessage.Text = string.Empty;
            this.gvlist.DataSource = dt;
            gvlist.DataBind();
        }
        else
        {
            lblMessage.Text = "该批次无出价记录";
            // An empty table would render no grid rows at all. One blank row is bound instead and
            // its cells replaced by a single empty cell, so the grid's header still shows beside
            // the message.
            dt.Rows.Add(dt.NewRow());
            this.gvlist.DataSource = dt;
            gvlist.DataBind();
            this.gvlist.Rows[0].Cells.Clear(); 
            this.gvlist.Rows[0].Cells.Add(new TableCell());
        }
    }



    protected void gvlist_RowDataBound(object sender, GridViewRowEventArgs e)
    {

        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // The number column restarts at 1 on every page because RowIndex counts rows within
            // the current page only.
            e.Row.Cells[1].Text = Convert.ToString(e.Row.RowIndex + 1);
            HyperLink h = (HyperLink)e.Row.Cells[3].Controls[0];
            h.Text = Utils.IsLength(16, h.Text);
            e.Row.Cells[4].Text = Utils.IsLength(16, e.Row.Cells[4].Text);
         }
    }
    private void Page1_PageChanged(object sender, System.EventArgs e)
    {
        // KT_ID stays in the query string on postback, so the batch id is read from there again.
        this.BindData(Convert.ToInt64(Request.QueryString["KT_ID"].ToString()));
    }


    /// <summary>
    /// Page_Load is attached here by hand, along with the pager's PageChanged handler.
    /// </summary>
    protected override void OnInit(EventArgs e)
    {
        this.Load += new System.EventHandler(this.Page_Load);
        this.page1.PageChanged += new xymanage_UserControl_page.EventHandler(this.Page1_PageChanged);
        base.OnInit(e);
    }
}
