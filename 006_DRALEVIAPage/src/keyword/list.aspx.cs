/*
 * Searches keyword records on postback: a form keyword is looked up and also stored as a new
 * keyword record, while a query-string keyword is only looked up. Each lookup fills DT with one
 * page of up to 20 rows whose time window contains the current moment, and builds the pagination
 * links.
 */
using DRALEVIA.Core;
using DRALEVIA.Configuration;
using DRALEVIA.Template;
using DRALEVIA.Business;
using DRALEVIA.Model;
using System.Data;
namespace DRALEVIA.Page.keyword
{
    public class list : ForeBasePage
    {
        #region 属性
        public string keyword = "";
        public DataTable DT = new DataTable();
        public string NoDataInfo = "";
        public string moneytype = "";
        #endregion
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            pageinfo.PageTitle = " 搜索关键字列表 ";
            bool BidMoneyType = webInfo.BidMoneyType;
            moneytype = webInfo.WebMoneyName;
            // Everything below runs only on postback, so a plain GET leaves DT empty and keyword
            // blank even when the query string carries a keyword.
            if (!pageinfo.IsPost)
            {
                return;
            }
            if (XYRequest.GetFormString("keyword") != "")
            {
                keyword = XYRequest.GetFormString("keyword");
                GetData(keyword);
                // now lets see if we need to insert word...
                KeywordInfo keyInfo = new KeywordInfo();
                keyInfo.KI_Name = keyword;
                keyInfo.KI_Sign = false;
                Keyword keyDao = new Keyword();
                keyDao.Insert(keyInfo);
            }
            // This is checked after the form keyword, so when both are present the query-string
            // term wins and GetData runs a second time, replacing DT.
            if (XYRequest.GetQueryString("keyword") != "")
            {
                keyword = XYRequest.GetQueryString("keyword");
                GetData(keyword);

            }
        }
        /// <summary>
        /// 得到关键字信息
        /// </summary>
        /// <param name="keyword"></param>
        public void GetData(string keyword)
        {
            // The term is matched anywhere in KI_Name with single quotes doubled, and the current
            // time, written with DateTime's default ToString format, must lie between KT_BeginTime
            // and KT_EndTime.
            string where = " where KI_Name like '%" + keyword.Replace("'", "''") + "%' and  '" + System.DateTime.Now.ToString() + "' between KT_BeginTime  and KT_EndTime ";
            string orderby = " order by KI_ID desc ";
            if (XYRequest.GetQueryString("pageindex").ToString() != "")
            {
                pageinfo.PageIndex = System.Convert.ToInt32(XYRequest.GetQueryString("pageindex").ToString());
            }
            else
            {
                pageinfo.PageIndex = 1;
            }
            pageinfo.PageSize = 20;
            // PageCount receives the matching row count here, and that count is what SetPagination
            // gets as its total.
            pageinfo.PageCount = Function.GetRows("XYV_KeywordTimes", "KT_ID", where);
            // This overwrites the index chosen just above with GetInt's value, which defaults to
            // 1.
            pageinfo.PageIndex = XYRequest.GetInt("pageindex", 1);

            SetPagination(pageinfo.PageIndex, config.WebURL + "/list." + config.Suffix + "?keyword=" + keyword + "&", pageinfo.PageCount, pageinfo.PageSize);
            DT = Function.GetPages(pageinfo.PageSize, pageinfo.PageIndex, where, orderby, "XYV_KeywordTimes", " KI_Name,KI_SearchNum,KT_BasePrice,KT_EndSign,KT_EndPrice,KT_ID", " KT_ID");
        }
    }
}
