/*
 * Shows the bidding state of one keyword period, selected by the ktid query value. It loads that
 * period's keyword name, end date and price limits, and finds the earliest KT_EndSign = 0 period
 * for the same keyword starting within the next month. It takes the three highest bids and a page
 * of ten bids from the bid view. It then averages UT_Money1 over up to five KT_EndSign = 1 periods
 * that ended between six months and one month ago. Results go into public string and table fields
 * for the template. A missing ktid or unknown period sets PageError, and any exception also sets
 * it before being rethrown.
 */
using System;
using DRALEVIA.Template;
using DRALEVIA.Core;
using DRALEVIA.Model;
using System.Data;
using DRALEVIA.Business;

namespace DRALEVIA.Page.keyword
{
    public class info : ForeBasePage
    {
        /// <summary>
        /// True when an upcoming period for the same keyword was found, which tells whether
        /// TimeDate, TimesTime, BeginTime and EndTime were filled.
        /// </summary>
        public bool affichvalue;
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            try
            {
                this.pageinfo.PageTitle = "查看关键字竞价情况";

                if (DRALEVIA.Core.XYRequest.GetQueryString("ktid") != "")
                {
                    bool bidmoneytype = this.webInfo.BidMoneyType;

                    moneytype = webInfo.WebMoneyName;
 
                    KeywordTimes keywords = new KeywordTimes();
                    UsercontestTimes times = new UsercontestTimes();
                    this.ktid = DRALEVIA.Core.XYRequest.GetQueryString("ktid");
                    // ktid is re-read as an integer for the SQL text, so a value GetQueryInt
                    // cannot read falls back to its default of 0.
                    string strSearchWhere = " where KT_ID = " + DRALEVIA.Core.XYRequest.GetQueryInt("ktid", 0);
                    string strOrder = " order by KT_ID desc ";

                    DataTable dt = keywords.GetDataTable(strSearchWhere, strOrder);

                    if (dt.Rows.Count > 0)
                    {
                        this.keyword = dt.Rows[0]["KI_Name"].ToString();
                        // Prices use the "n" number format, which adds group separators and
                        // decimals according to the current culture.
                        this.FormatEndTime = Convert.ToDateTime(dt.Rows[0]["KT_EndTime"]).ToString(FormatYMD);
                        this.BasePrice = Convert.ToDecimal(dt.Rows[0]["KT_BasePrice"]).ToString(moneyformat);
                        this.AddMin = Convert.ToDecimal(dt.Rows[0]["KT_AddMin"]).ToString(moneyformat);
                        this.AddMax = Convert.ToDecimal(dt.Rows[0]["KT_AddMax"]).ToString(moneyformat);
                        this.TopPrice = Convert.ToDecimal(dt.Rows[0]["TipTopMoney"]).ToString(moneyformat);
                        this.FormatYearMonth = Convert.ToDateTime(dt.Rows[0]["KT_EndTime"]).ToString(FormatYMD);

                        // nowtime and lasttime are fixed when the page object is created, so this
                        // matches periods starting between that day and one month later. Ordering
                        // by start time makes the first row the earliest.
                        string strSearchWhereForTimes = " where KI_Name ='" + this.keyword.Replace("'", "''") + "' and KT_EndSign = 0 and KT_BeginTime between '" + nowtime + "' and '" + lasttime + "'";
                        string strOrderForTimes = " order by KT_BeginTime asc";

                        DataTable dtForYear = keywords.GetDataTable(strSearchWhereForTimes, strOrderForTimes);

                        if (dtForYear.Rows.Count > 0)
                        {
                            affichvalue = true;
                            this.TimeDate = Convert.ToDateTime(dtForYear.Rows[0]["KT_BeginTime"]).ToString(FormatYM);
                            this.TimesTime = Convert.ToDateTime(dtForYear.Rows[0]["KT_BeginTime"]).ToString(FormatMD) + " ～ " + Convert.ToDateTime(dtForYear.Rows[0]["KT_EndTime"]).ToString(FormatMD);
                            this.BeginTime = Convert.ToDateTime(dtForYear.Rows[0]["KT_BeginTime"]).ToString(FormatMD);
                            this.EndTime = Convert.ToDateTime(dtForYear.Rows[0]["KT_EndTime"]).ToString(FormatMD);
                        }
                        else
                        {
                            affichvalue = false;
                        }
                        //之前竞价的价格
                        string strSearchWhereForForecast = " where KT_ID = " + DRALEVIA.Core.XYRequest.GetQueryInt("ktid", 0);
                        string stdOrderForForecast = " order by UT_Money desc ";

                        // Fetches at most three bids for this period, highest first. The first
                        // row's amount becomes the current price; NowPrice stays empty when there
                        // are no bids.
                        TOPDT = times.GetTopDataTable(strSearchWhereForForecast, stdOrderForForecast, " U_Name,UT_Money,U_HtmlPage ", 3);


                        if (TOPDT.Rows.Count > 0)
                        {
                            this.NowPrice = Convert.ToDecimal(TOPDT.Rows[0]["UT_Money"]).ToString(moneyformat);
                        }

                        string strID, strOrder1;
                        // A non-numeric pageindex makes Convert.ToInt32 throw, which lands in the
                        // catch below. A readable value is then replaced by XYRequest.GetInt,
                        // which defaults to 1.
                        if (DRALEVIA.Core.XYRequest.GetQueryString("pageindex").ToString() != "")
                        {
                            this.pageinfo.PageIndex = Convert.ToInt32(DRALEVIA.Core.XYRequest.GetQueryString("pageindex").ToString());
                        }
                        else
                        {
                            this.pageinfo.PageIndex = 1;
                        }

                        this.pageinfo.PageSize = 10;
                        strID = " where KT_ID = " + DRALEVIA.Core.XYRequest.GetQueryInt("ktid", 0);
                        pageinfo.PageCount = Function.GetRows(" XYV_UserForContestTimes ", "UT_ID", strID);
                        pageinfo.PageIndex = XYRequest.GetInt("pageindex", 1);
                        // Page links point back to this page with the same ktid, and the bid list
                        // is fetched ten rows at a time ordered by amount.
                        SetPagination(pageinfo.PageIndex, "/keyword/info.aspx?ktid=" + DRALEVIA.Core.XYRequest.GetQueryString("ktid"), pageinfo.PageCount, pageinfo.PageSize);
                        strOrder1 = " order by UT_Money desc ";
                        DT = Function.GetPages(pageinfo.PageSize, pageinfo.PageIndex, strID, strOrder1, " XYV_UserForContestTimes ", " U_Name,U_HtmlPage,UT_Money,UT_Time", " UT_ID");

                        if (DT.Rows.Count > 0)
                        {
                            // When the top bid was placed today, the caption shows today's date
                            // and the bid's hour. Otherwise it shows the day after the bid's date,
                            // so a bid from the previous day is labelled with the current date.
                            if (System.DateTime.Now.ToString(FormatYMD) == Convert.ToDateTime(DT.Rows[0]["UT_Time"]).ToString(FormatYMD))
                            {
                                this.captitle = "以下内容更新时间为:" + Convert.ToDateTime(DT.Rows[0]["UT_Time"]).ToString(FormatYMD) + Convert.ToDateTime(DT.Rows[0]["UT_Time"]).Hour + " 时";
                            }
                            else
                            {
                                this.captitle = "以下内容更新时间为:" + Convert.ToDateTime(DT.Rows[0]["UT_Time"]).AddDays(1).ToString(FormatYMD);
                            }
                        }



                        // Label only: it spans six months ago to one month ago in the year-month
                        // pattern, matching the window of the average query below.
                        this.CountDate = System.DateTime.Now.AddMonths(-6).ToString(FormatYM) + "-" + System.DateTime.Now.AddMonths(-1).ToString(FormatYM);

                        DateTime sx = System.DateTime.Now.AddMonths(-6);


                        string strSearchWhereForAverage = " where  KT_EndSign = 1 and KI_Name = '" + this.keyword.Replace("'", "''") + "' and KT_EndTime between '" + sx.ToShortDateString() + "' and '" + beforedate + "' ";
                        string strOrderForAverage = " order by KT_EndTime desc ";
                        string feildForAverage = " * ";

                        int showCount = 5;
                        decimal price = 0;
                        // Fetches up to five rows, newest end time first. The sum is divided by
                        // the rows actually returned, so amounts 100, 200 and 300 give 200
                        // formatted with "n"; with no rows the text is "0".
                        dt = keywords.GetDataTable(strSearchWhereForAverage, strOrderForAverage, feildForAverage, showCount);

                        if (dt.Rows.Count > 0)
                        {
                            for (int n = 0; n < dt.Rows.Count; n++)
                            {
                                price += Convert.ToDecimal(dt.Rows[n]["UT_Money1"].ToString());
                            }

                            this.AveragePrice = Convert.ToDecimal(price / dt.Rows.Count).ToString("n");
                        }
                        else
                        {
                            this.AveragePrice = "0";
                        }
                    }
                    else
                    {
                        this.pageinfo.PageError = 1;
                    }
                }
                else
                {
                    this.pageinfo.PageError = 1;
                }
            }
            catch(Exception ex)
            {
                this.pageinfo.PageError = 1;
                throw ex;
            }
            
        }

        /// <summary>
        /// Parses the text as a date and returns its month number, such as "3" for March. The
        /// result is also kept in the month field, so an empty argument returns the previous call's
        /// month, or an empty string if there was none.
        /// </summary>
        public string GetMonth(string uttime)
        {
            if (uttime != "")
            {
                month = Convert.ToDateTime(uttime).Month.ToString();
            }
            return month;
        }
        public string TimeDate = "";
        public string TimesTime = "";
        public string keyword = "";
        public string FormatBeginTime = "";
        public string FormatEndTime = "";
        /// <summary>
        /// Standard .NET single-letter date formats: "y" gives the culture's year-month pattern and
        /// "m" its month-day pattern.
        /// </summary>
        private string FormatYM = "y";
        private string FormatMD = "m";
        public string FormatYearMonth = "";
        private string FormatYMD = "yyyy年MM月d日";
        public string BasePrice = "";
        public string moneytype = "";
        public string NowPrice = "";
        public string AddMin = "";
        public string AddMax = "";
        public string captitle = "";
        public DataTable TOPDT = new DataTable();
        public DataTable DT = new DataTable();
        public DataTable dt = new DataTable();
        public string CountDate = "";
        public string TopPrice = "";
        public string AveragePrice = "";
        public string month = "";
        private string moneyformat = "n";
        /// <summary>
        /// These window bounds are computed once, when the page instance is created. They use the
        /// current culture's short date format and go straight into the SQL text.
        /// </summary>
        private string nowtime = System.DateTime.Now.ToShortDateString();
        private string lasttime = System.DateTime.Now.AddMonths(1).ToShortDateString();
        public string BeginTime = "";
        public string EndTime = "";
        private string beforedate = System.DateTime.Now.AddMonths(-1).ToShortDateString();
        public string ktid = "";



    }
}
