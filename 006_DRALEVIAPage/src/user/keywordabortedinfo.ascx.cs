/*
 * Reports the user's keyword bids that ended without success in a chosen time range. A GET only
 * shows a prompt. A POST with at least one of begintime or endtime filters XYV_AbortedKeywordInfo
 * for ended rows (KT_EndSign = 1) with this U_ID where the user is none of U_ID1, U_ID2 or U_ID3,
 * narrowed by date. It then collects the distinct KT_IDs and pages those rows from
 * XYV_KeywordTimes, 20 per page by KT_ID descending. strssj holds the readable range used in the
 * summary sentence.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using DRALEVIA.Template;
using DRALEVIA.Core;
using DRALEVIA.Model;
using DRALEVIA.Business;
using System.Security.Cryptography;
using System.Web.Configuration;
using DRALEVIA.Configuration;
using DRALEVIA.Cache;
using DRALEVIA.Label;
namespace DRALEVIA.Page.user
{
    public partial class keywordabortedinfo : UserBasePage
    {
        #region 自定义成员字段
        public string keywordinfo = "";
        public string moneytype = "";
        public DataTable infolist = new DataTable();
        /// <summary>
        /// Set only when the chosen range has no matching keywords, so the template can show an
        /// empty-result line.
        /// </summary>
        public string nodata = "";
        #endregion

        #region OnLoad 事件处理方法
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            //设置通用页眉
            pageinfo.OnLoadEvents = "orderforminfo();";
            pageinfo.PageTitle = "查看失败的竞价记录";
            moneytype = webInfo.WebMoneyName;

            // Despite its name, this holds an ORDER BY clause, which GetPages receives as its
            // ordering argument.
            var strWhere = " order by KT_ID desc ";
            if (!pageinfo.IsPost)
            {
                keywordinfo = "请选择您要查看记录的时间段";
            }
            else
            {
                // At least one date must be posted; when both are empty, the user only gets the
                // "wrong time range" prompt.
                if (XYRequest.GetFormString("begintime") != ""|| XYRequest.GetFormString("endtime") != "")
                {
                    string beginsel;
                    string endsel;
                    if (XYRequest.GetFormString("begintime").StartsWith("NaN"))
                    {
                        beginsel = DateTime.Now.ToString();
                    }
                    if (XYRequest.GetFormString("endtime").StartsWith("NaN"))
                    {
                        endsel = DateTime.Now.ToString();
                    }
                    Int64 useridkw = this.userinfo.userid;
                    var where = " where KT_EndSign = 1 and U_ID = " + useridkw + " and ( U_ID1 != " + useridkw + " and U_ID2 != " + useridkw + " and U_ID3 != " + useridkw + " )";
                    var strssj = "";
                    // "y" is the .NET year-month format pattern, so the summary shows month and
                    // year only, not the exact days queried.
                    var normtime ="y";
                    UsercontestTimes kwtimes = new UsercontestTimes();
                    if (XYRequest.GetFormString("begintime") != "" && XYRequest.GetFormString("endtime") != "")
                    {
                        beginsel = XYRequest.GetFormString("begintime");
                        endsel = XYRequest.GetFormString("endtime");
                        // A value starting with "NaN" is replaced by the current time before it is
                        // parsed.
                        if (beginsel.StartsWith("NaN"))
                        {
                            beginsel = DateTime.Now.ToString();
                        }
                        if (endsel.StartsWith("NaN"))
                        {
                            endsel = DateTime.Now.ToString();
                        }
                        // Equal begin and end strings show a single value; otherwise the summary
                        // reads "begin ～ end".
                        if (beginsel != endsel)
                        {
                            strssj = Convert.ToDateTime(beginsel).ToString(normtime) + " ～ " + Convert.ToDateTime(endsel).ToString(normtime);
                        }
                        else
                        {
                            strssj = Convert.ToDateTime(beginsel).ToString(normtime);
                        }

                        where = where + " and KT_BeginTime between '" + Convert.ToDateTime(beginsel).ToString() + "'and '" + Convert.ToDateTime(endsel).ToString() + "'";

                    }
                    else if (XYRequest.GetFormString("begintime") != "" && XYRequest.GetFormString("endtime") == "")
                    {

                        beginsel = XYRequest.GetFormString("begintime");
                        // With only a start date, the range runs up to now and the summary reads
                        // "自…至今".
                        endsel = DateTime.Now.ToString();
                        
                        
                        strssj = "自" + Convert.ToDateTime(beginsel).ToString(normtime) + "至今";
                        where = where + " and KT_BeginTime between '" + Convert.ToDateTime(beginsel).ToString() + "'and '" + endsel + "'";
                    }
                    else if (XYRequest.GetFormString("begintime") == "" && XYRequest.GetFormString("endtime") != "")
                    {
                        // With only an end date, the filter uses KT_EndTime earlier than that date
                        // instead of a KT_BeginTime range.
                        var endoftime = Convert.ToDateTime(XYRequest.GetFormString("endtime"));
                        strssj = "到" + Convert.ToDateTime(endoftime).ToString(normtime) + "为止";
                        where = where + " and ((cast(KT_EndTime as datetime) - '" + endoftime + "')<0)";
                    }
                    else
                    {
                        beginsel = DateTime.Now.AddMonths(-1).ToString();
                        endsel = DateTime.Now.ToString();
                        strssj = Convert.ToDateTime(beginsel).ToString(normtime) + " ～ " + Convert.ToDateTime(endsel).ToString(normtime);
                        where = where + " and KT_BeginTime between '" + beginsel + "'and '" + endsel + "'";
                    }
                    // This value is read again with XYRequest.GetInt just before paging, which
                    // sets the page that is actually used.
                    if (XYRequest.GetQueryString("pageindex").ToString() != "")
                    {
                        pageinfo.PageIndex = Convert.ToInt32(XYRequest.GetQueryString("pageindex").ToString());
                    }
                    else
                    {
                        pageinfo.PageIndex = 1;
                    }
                    where = " select KT_ID from XYV_AbortedKeywordInfo " + where + "group by KT_ID  order by KT_ID desc ";

                    // The GROUP BY gives one row per KT_ID, so the row count is the number of
                    // failed keywords shown in the summary.
                    DataTable dt = kwtimes.GetAbortedKeyWordTimesID(where);
                    string strKT_ids = "";
                    if (dt.Rows.Count > 0)
                    {
                        keywordinfo = "您" + strssj + "中有" + dt.Rows.Count.ToString() + "个关键字没有竞价成功,请查看";//竞价关键字
                        //获取KT_ID
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            // Each id gets a leading comma, so ids 5, 7 and 9 build ",5,7,9", and
                            // stripping the first comma leaves "5,7,9" for the IN list.
                            strKT_ids = strKT_ids + "," + dt.Rows[i]["KT_ID"].ToString();
                        }
                        if (strKT_ids.IndexOf(",") == 0)
                        {
                            strKT_ids = strKT_ids.Substring(1);
                        }
                        string search = " where KT_ID in(" + strKT_ids + ")";

                        this.pageinfo.PageSize = 20;
                        // The matching row count goes into PageCount, and that same value is
                        // passed to SetPagination as the total.
                        this.pageinfo.PageCount = Function.GetRows("XYV_KeywordTimes", "KT_ID", search);
                        this.pageinfo.PageIndex = XYRequest.GetInt("pageindex", 1);
                        SetPagination(this.pageinfo.PageIndex, config.WebURL + "user/keywordabortedinfo." + config.Suffix, this.pageinfo.PageCount, this.pageinfo.PageSize);
                        infolist = Function.GetPages(pageinfo.PageSize, pageinfo.PageIndex, search, strWhere, "XYV_KeywordTimes", " KI_Name,KT_Title,KT_EndTime,BidNumber,KT_EndPrice,KT_ID ", " KT_ID ");
                    }
                    else
                    {
                        // Both texts are set when no keyword matched, and infolist stays an empty
                        // table.
                        keywordinfo = "您" + strssj + "没有失败竞价关键字";//竞价关键字
                        nodata = "该时间段您没有失败的竞价关键字记录";
                    }
                }
                else
                {
                    keywordinfo = "您选择的时间段有误,请重新选择";
                }
            }
        }
        #endregion

    }
}
