/*
 * Member page listing the keyword bids the logged-in user is still taking part in. OnLoad picks
 * the money unit label from the site settings. It then queries XYV_AbortedKeywordInfo for this
 * user's rows with KT_EndSign = 0, grouped by KT_ID, so each keyword appears once with its highest
 * UT_Counts and UT_Money. An empty result fills nodata for the template. GetMoney and GetTime
 * format row values for the template, and each also keeps its last result in retmoney or rettime.
 */
using System;
using System.Data;
using System.Web;
using DRALEVIA.Business;
using DRALEVIA.Model;
using DRALEVIA.Core;
using DRALEVIA.Configuration;
using DRALEVIA.Plugin.DZ;


namespace DRALEVIA.Page.user
{
    /// <summary>
    /// 会员当前参与竞价的关键字
    /// </summary>
    public class keywordjoinnow : UserBasePage
    {
        public DataTable infolist = new DataTable();

        public string nodata = "";

        public string retmoney = "";

        public string rettime = "";

        public string moneytype = "";

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.OnLoadEvents = "orderforminfo();";

            pageinfo.PageTitle = "我正参与的竞价记录";
            //判断是否是积分投放
            bool isbidmoneytype = webInfo.BidMoneyType;

            // With BidMoneyType false the site's own currency name is shown; with it true the unit
            // is yuan.
            if (!isbidmoneytype)
            {
                moneytype = webInfo.WebMoneyName;
            }
            else
            {
                moneytype = "元";
            }

            long uid = userinfo.userid;
            string strsql = "select KI_Name,KT_Title,KT_BasePrice, KT_EndTime,Max(UT_Counts) as UT_Counts,Max(UT_Money) as UT_Money,KT_ID from XYV_AbortedKeywordInfo where KT_EndSign = 0 and U_ID = " + uid + " group by KT_ID,KT_Title,KI_Name,KT_BasePrice,KT_EndTime order by KT_ID desc ";
            DRALEVIA.Business.UsercontestTimes ustime = new UsercontestTimes();
            infolist = ustime.GetJoinNowDataTable(strsql);

            if (infolist.Rows.Count <= 0)
            {
                nodata = " 您尚没有目前正在竞价的记录. ";
            }
        }
        /// <summary>
        /// 格式化竞价金额
        /// </summary>
        /// <param name="money"></param>
        /// <returns></returns>
        public string GetMoney(string money)
        {
            if (string.IsNullOrEmpty(money))
                return "";

            string format = "n";
            
            // The "n" format adds group separators and two decimals in the current culture, e.g.
            // "12345.5" becomes "12,345.50" under en-US.
            retmoney = System.Convert.ToDecimal(money).ToString(format);
            return retmoney;
        }
        /// <summary>
        /// 格式化时间
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public string GetTime(string time)
        {
            if (string.IsNullOrEmpty(time))
                return "";

            // Month is zero-padded while day is not.
            string format = "yyyy年MM月d日";

            rettime = System.Convert.ToDateTime(time).ToString(format);
            return rettime;
        }
    }
}
