/*
 * Member page listing keywords the user won in finished bids within a chosen period. A GET only
 * shows a prompt to choose a period. On a post with begintime or endtime filled, OnLoad builds a
 * where clause for this user with KT_EndSign = 1, plus a date condition that depends on which
 * fields are filled. It fetches the matches through GetSuccessTable and collects their KT_ID
 * values. It then loads a page of 10 rows from XYV_KeywordTimes limited to those ids. keywordInfo
 * holds the summary text with the period label built in format, and nodata is set when nothing
 * matched.
 */
using System;
using System.Data;
using System.Web;
using DRALEVIA.Business;
using DRALEVIA.Core;
using DRALEVIA.Model;
using DRALEVIA.Configuration;

namespace DRALEVIA.Page.user
{
    public class userkeywordinfo : UserBasePage
    {
        public string keywordInfo = "";

        public DataTable infolist = new DataTable();

        public string nodata = "";

        public string moneytype = "";

        DataTable tempDT = new DataTable();
        string ids = "";

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.OnLoadEvents = "orderforminfo();";

            pageinfo.PageTitle = "查看成功的竞价记录";

            moneytype = webInfo.WebMoneyName;

            //根据ID查询所有已结束的关键字信息 
            string strWhere = " order by UT_Time desc ";

            if (!pageinfo.IsPost)
            {
                keywordInfo = "请选择您要查看记录的时间段";
            }
            else
            {
                if (XYRequest.GetFormString("begintime") != "" || XYRequest.GetFormString("endtime") != "")

                {
                    string begintime;
                    string endtime;

                    if ((XYRequest.GetFormString("begintime")).StartsWith("NaN"))
                    {
                        begintime = (DateTime.Now).ToString();
                    }

                    if ((XYRequest.GetFormString("endtime")).StartsWith("NaN"))
                    {
                        endtime = (DateTime.Now).ToString();
                    }

                    string sqlWhere = " where U_ID = " + userinfo.userid.ToString();
                    string format = "";
                    // The "y" standard format is the culture's year-month pattern, so the period
                    // label shows month and year only.
                    string timetype = "y";
                    UsercontestTimes ctimeBll = new UsercontestTimes();

                    if (XYRequest.GetFormString("begintime") != "" && XYRequest.GetFormString("endtime") != "")
                    {
                        begintime = XYRequest.GetFormString("begintime");
                        endtime = XYRequest.GetFormString("endtime");
                        // A posted value starting with "NaN" is replaced by the current time
                        // before it is parsed.
                        if (begintime.StartsWith("NaN"))
                        {
                            begintime = (DateTime.Now).ToString();
                        }

                        if (endtime.StartsWith("NaN"))
                        {
                            endtime = (DateTime.Now).ToString();
                        }

                        // Equality is tested on the raw strings; when they match, the label is a
                        // single month, otherwise it reads "begin ～ end".
                        if (begintime == endtime)
                        {
                            format = Convert.ToDateTime(begintime).ToString(timetype);
                        }
                        else
                        {
                            format = Convert.ToDateTime(begintime).ToString(timetype) + " ～ " + Convert.ToDateTime(endtime).ToString(timetype);
                        }

                        // Both bounds are parsed and written back in their default string form;
                        // SQL between includes both ends.
                        sqlWhere += " and KT_EndSign = 1 and KT_BeginTime between '" + Convert.ToDateTime(begintime) + "'and '" + Convert.ToDateTime(endtime) + "'";
                    }
                    else if (XYRequest.GetFormString("begintime") != "" && XYRequest.GetFormString("endtime") == "")
                    {
                        begintime = XYRequest.GetFormString("begintime");
                        if (begintime.StartsWith("NaN"))
                        {
                            begintime = (DateTime.Now).ToString();
                        }

                        endtime = (DateTime.Now).ToString();
                        format = "自" + Convert.ToDateTime(begintime).ToString(timetype) + "至今";

                        // The upper bound is the current time as text, so the range runs from the
                        // begin date up to the moment of the request.
                        sqlWhere += " and KT_EndSign = 1 and KT_BeginTime between '" + Convert.ToDateTime(begintime) + "'and '" + endtime + "'";
                    }
                    else if (XYRequest.GetFormString("begintime") == "" && XYRequest.GetFormString("endtime") != "")
                    {
                        DateTime enddate = Convert.ToDateTime(XYRequest.GetFormString("endtime"));
                        format = "到" + Convert.ToDateTime(enddate).ToString(timetype) + "为止";
                        // With only an end date, rows qualify when KT_EndTime, cast to datetime,
                        // minus enddate is negative, i.e. the keyword ended before enddate;
                        // KT_BeginTime is not checked.
                        sqlWhere += " and KT_EndSign = 1 and ((cast(KT_EndTime as datetime) - '" + enddate + "')<0)";
                    }
                    else
                    {
                        DateTime EndDate = DateTime.Now;
                        DateTime BeginDate = EndDate.AddMonths(-1);
                        begintime = BeginDate.ToString();
                        endtime = (DateTime.Now).ToString();
                        format = Convert.ToDateTime(begintime).ToString(timetype) + " ～ " + Convert.ToDateTime(endtime).ToString(timetype);
                        sqlWhere += " and KT_EndSign = 1 and KT_BeginTime between '" + begintime + "'and '" + endtime + "'";
                    }
                    //获取分页数
                    if (XYRequest.GetQueryString("pageindex").ToString() != "")
                    {
                        pageinfo.PageIndex = Convert.ToInt32(XYRequest.GetQueryString("pageindex").ToString());
                    }
                    else
                    {
                        pageinfo.PageIndex = 1;
                    }
                    tempDT = ctimeBll.GetSuccessTable(sqlWhere, strWhere);
                    if (tempDT.Rows.Count > 0)
                    {
                        keywordInfo = "您" + format + "已成功竞价" + tempDT.Rows.Count + "个关键字,请查看";
                        // E.g. rows with KT_ID 9 and 4 build ",9,4", and the leading comma is then
                        // cut to give "9,4" for the in list.
                        for (int i = 0; i < tempDT.Rows.Count; i++)
                        {
                            ids = ids + "," + tempDT.Rows[i]["KT_ID"].ToString();
                        }
                        if (ids.IndexOf(",") == 0)
                        {
                            ids = ids.Substring(1);
                        }
                        // The count and page queries filter only by these ids, so the date and
                        // user conditions reach them through the id list.
                        string where = " where KT_ID in (" + ids + ")";

                        pageinfo.PageSize = 10;
                        pageinfo.PageCount = DRALEVIA.Core.Function.GetRows(" XYV_KeywordTimes ", "KT_ID", where);
                        pageinfo.PageIndex = XYRequest.GetInt("pageindex", 1);
                        // The paging link carries no query values besides the page index the pager
                        // adds.
                        SetPagination(pageinfo.PageIndex, "" + config.WebURL + "user/userkeywordinfo." + config.Suffix + "", pageinfo.PageCount, pageinfo.PageSize);
                        infolist = DRALEVIA.Core.Function.GetPages(pageinfo.PageSize, pageinfo.PageIndex, where, " order by KT_ID desc ", " XYV_KeywordTimes ", " KI_Name,KT_Title,KT_EndTime,BidNumber,KT_EndPrice,KT_ID ", " KT_ID ");
                    }
                    else
                    {
                        // No matching rows set both the summary text and nodata.
                        keywordInfo = "您" + format + "没有成功竞价关键字";
                        nodata = "该时间段内您没有成功的竞价关键字";
                    }
                }
            }

        }
    }
}
