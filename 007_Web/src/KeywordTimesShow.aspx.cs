/*
 * Shows one keyword bidding batch read-only. Page_Load checks the "bid" permission, vets the
 * return address, wires the back button and, on first load, passes the id query value to BindData.
 * BindData fetches the batch row, fills the labels, and derives a status from the end flag and the
 * four dates compared with now. It also points a link at UsercontestTimesInfo.aspx so the batch's
 * bids can be listed with the same return address.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DRALEVIA.Core;
using DRALEVIA.Web.BasePage;
using DRALEVIA.Business;
using Utils = DRALEVIA.Core.Utils;
using DRALEVIA.Model;


public partial class xymanage_KeyWord_KeywordTimesShow : ManagePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        this.CheckUserState("bid");
        //返回地址.
        this.backURL = XYRequest.GetQueryString("backURL");
        // An empty address, or one failing IsSafeBackURL, falls back to the list page.
        if (this.backURL.Equals(string.Empty) || !IsSafeBackURL(this.backURL))
        {
            this.backURL = "KeywordTimesList.aspx";
        }
        // JavaScriptStringEncode escapes quotes and backslashes so the address stays inside the
        // single-quoted script string.
        this.btnback.Attributes.Add("onclick", "location='" + HttpUtility.JavaScriptStringEncode(this.backURL) + "'");
        
        if (!IsPostBack)
        {
            if (Request.QueryString["id"] != null)
            {
                // int.Parse throws on text that is not a whole number, so only a negative number
                // reaches the alert below.
                long ktid = int.Parse(Request.QueryString["id"].ToString());
                if (ktid >= 0)
                {
                    BindData(ktid);
                }
                else
                {
                    Alert("该批次关键字竞价信息不存在.", backURL);
                    
                }
            }
            else
            {
                Alert("请选择你要查看的关键字竞价批次.", backURL);

            }

        }

    }
    private static bool IsSafeBackURL(string url)
    {
        int colon = url.IndexOf(':');
        int sep = url.IndexOfAny(new char[] { '/', '?', '#' });
        if (colon < 0 || (sep >= 0 && sep < colon))
        {
            return true;
        }
        return url.StartsWith("http://", StringComparison.OrdinalIgnoreCase)
            || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase);
    }
    /// <summary>
    /// 绑定要查看的数据.
    /// </summary>
    /// <param name="ktid">KT_ID</param>
    private void BindData(long ktid)
    {
        KeywordTimes keywordTimesIndb = new KeywordTimes();
        Keyword keyword = new Keyword();

        // ktid is a long, so the filter text holds only digits and an optional sign.
        string andcondition = "where KT_ID = " + ktid.ToString();
        string filed = " Order by KT_ID desc";

        DataTable dt = keywordTimesIndb.GetDataTable(andcondition,filed);
        // An empty table means no batch has that id, which the alert at the end reports.
        if (dt.Rows.Count > 0)
        {
            this.lbtitle.Text = dt.Rows[0]["KT_Title"].ToString();
            // A database null turns into an empty string through ToString, so each IsNullOrEmpty
            // test here stands for a null column and leaves its label blank.
            if (!string.IsNullOrEmpty(dt.Rows[0]["KI_ID"].ToString()))
            {
                this.lbkiname.Text = keyword.GetKeywordName(int.Parse(dt.Rows[0]["KI_ID"].ToString()));
            }
            else
            {
                this.lbkiname.Text = "";
            }
            // C2 formats with the current culture's currency symbol and two decimals.
            this.lbbaseprice.Text = String.Format("{0:C2}", dt.Rows[0]["KT_BasePrice"]);
            if (!string.IsNullOrEmpty(dt.Rows[0]["KT_BeginTime"].ToString()))
            {
                this.lbbegintime.Text = Convert.ToDateTime(dt.Rows[0]["KT_BeginTime"]).ToShortDateString();
            }
            else
            {
                this.lbbegintime.Text = "";
            }
            if (!string.IsNullOrEmpty(dt.Rows[0]["KT_EndTime"].ToString()))
            {
                this.lbendtime.Text = Convert.ToDateTime(dt.Rows[0]["KT_EndTime"]).ToShortDateString();
            }
            else
            {
                this.lbendtime.Text = "";
            }

            this.lbaddmax.Text = dt.Rows[0]["KT_AddMax"].ToString();
            this.lbaddmin.Text = dt.Rows[0]["KT_AddMin"].ToString();
            if (!string.IsNullOrEmpty(dt.Rows[0]["KT_EndPrice"].ToString()))
            {
                this.lbendprice.Text = String.Format("{0:C2}", dt.Rows[0]["KT_EndPrice"]);
            }
            else
            {
                this.lbendprice.Text = "";
            }

            if (!string.IsNullOrEmpty(dt.Rows[0]["uname1"].ToString()))
            {
                this.lbuse1.Text = dt.Rows[0]["uname1"].ToString();
            }
            else
            {
                this.lbuse1.Text = "";
            }
            if (!string.IsNullOrEmpty(dt.Rows[0]["uname2"].ToString()))
            {
                this.lbuse2.Text = dt.Rows[0]["uname2"].ToString();
            }
            else
            {
                this.lbuse2.Text = "";
            }
            if (!string.IsNullOrEmpty(dt.Rows[0]["uname3"].ToString()))
            {
                this.lbuse3.Text = dt.Rows[0]["uname3"].ToString();
            }
            else
            {
                this.lbuse3.Text = "";
            }
            if (!string.IsNullOrEmpty(dt.Rows[0]["KT_PutTime"].ToString()))
            {
                this.lbputtime.Text = Convert.ToDateTime(dt.Rows[0]["KT_PutTime"]).ToShortDateString();
            }
            else
            {
                this.lbputtime.Text = "";
            }
            if (!string.IsNullOrEmpty(dt.Rows[0]["KT_PutEndTime"].ToString()))
            {
                this.lbputendtime.Text = Convert.ToDateTime(dt.Rows[0]["KT_PutEndTime"]).ToShortDateString();
            }
            else
            {
                this.lbputendtime.Text = "";
            }
            //判断该批次的状态.
            if (dt.Rows[0]["KT_EndSign"].ToString().ToLower() == "true")
                {
                    this.lbestate.Text = "该批次竞价结束";
                }
            else if (string.IsNullOrEmpty(dt.Rows[0]["KT_BeginTime"].ToString()) || string.IsNullOrEmpty(dt.Rows[0]["KT_EndTime"].ToString())
                || string.IsNullOrEmpty(dt.Rows[0]["KT_PutTime"].ToString()) || string.IsNullOrEmpty(dt.Rows[0]["KT_PutEndTime"].ToString()))
                {
                    // Without all four dates no comparison can be made.
                    this.lbestate.Text = "状态未知";
                }
            else
            {
               int kt_BeginTimeCompareResult,kt_EndTimeCompareResult,kt_PutTimeCompareResult,kt_PutEndTimeCompareResult;
                //判断竞价结束日期,叫价开始日期,投放开始日期和投放结束日期状态.
               kt_EndTimeCompareResult = DateTime.Now.CompareTo(Convert.ToDateTime(dt.Rows[0]["KT_EndTime"].ToString()));
               // Each result is negative while now is before the stored date and positive once it
               // has passed.
               kt_BeginTimeCompareResult = DateTime.Now.CompareTo(Convert.ToDateTime(dt.Rows[0]["KT_BeginTime"].ToString()));
                kt_PutTimeCompareResult = DateTime.Now.CompareTo(Convert.ToDateTime(dt.Rows[0]["KT_PutTime"].ToString()));
               kt_PutEndTimeCompareResult = DateTime.Now.CompareTo(Convert.ToDateTime(dt.Rows[0]["KT_PutEndTime"].ToString()));
                  // The checks run in this order, so an earlier match hides later ones. Take
                  // bidding from the 1st to the 10th, placement from the 15th to the 30th, and now
                  // on the 12th. Begin has passed and placement end has not, bidding has ended,
                  // and placement has not begun, giving the "ended but not placed" text. Any other
                  // combination falls to the final unknown text.
                  if (kt_BeginTimeCompareResult < 0)
                  {
                      this.lbestate.Text = "竞价未开始";
                  }
                  else if (kt_PutEndTimeCompareResult > 0)
                  {
                      this.lbestate.Text = "该批次投放结束";
                  }
                  else if (kt_BeginTimeCompareResult > 0 && kt_EndTimeCompareResult < 0)
                  {
                      this.lbestate.Text = "正在竞价";
                  }
                  else if (kt_EndTimeCompareResult > 0 && kt_PutTimeCompareResult < 0)
                  {
                      this.lbestate.Text = "竞价结束,但未投放";
                  }
                  else if (kt_PutTimeCompareResult > 0 && kt_PutEndTimeCompareResult < 0)
                  {
                      this.lbestate.Text = "正在投放";
                  }
                  else
                  {
                      this.lbestate.Text = "未知";
                  }

             
            }

            //设置出价超连接.
            this.HL.NavigateUrl = "UsercontestTimesInfo.aspx?KT_ID=" + ktid + "&backURL=" + Utils.JSEscape(backURL);

        }//判断结束
        else
        {
            Alert("没有该批次相关记录.", backURL);
        }
    }
}
