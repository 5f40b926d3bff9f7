/*
 * Shows one keyword bidding batch, chosen by the ktid query value, and lets the member raise their
 * bid or buy at the fixed price. BindData loads the batch's prices and limits into public fields
 * the page reads. It also works out the current top price and fills a paged list of this member's
 * own bids. On a post, the data is bound first, because the raise handler adds to endprice and the
 * fixed-price handler bids fixedprice, and only BindData sets those fields. Both handlers store
 * the bid through UsercontestTimes.Insert and turn its result into a message page whose script
 * makes the opening window resubmit its form. A successful fixed-price bid also ends the batch and
 * can email the members involved.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DRALEVIA.Core;
using DRALEVIA.Business;
using DRALEVIA.Model;
using DRALEVIA.Cache;


namespace DRALEVIA.Page.user
{
    public class keywordtimesinfo : UserBasePage
    {
        public string keyword = "";
        public string endtime = "";
        public string moneytype = "";
        /// <summary>
        /// Stays true unless the batch's end flag is present and false. When no batch row or flag
        /// is found, it keeps this default.
        /// </summary>
        public bool isend=true;
        /// <summary>
        /// The final price of an ended batch, otherwise the highest bid so far, otherwise the base
        /// price. It stays 0 when BindData did not run.
        /// </summary>
        public int endprice = 0;
        public int baseprice = 0;
        /// <summary>
        /// Per-raise limits from the batch. An addmax of 0 or less puts no upper bound on a raise.
        /// </summary>
        public int addmin = 0;
        public int addmax = 0;
        /// <summary>
        /// A value of 0 means the batch has no fixed price, and the fixed-price handler then
        /// refuses to bid.
        /// </summary>
        public int fixedprice = 0;
        public DataTable infolist = new DataTable();
        public string nodata = "该批次您尚未出价记录";
        string FormatYMD = "yyyy年MM月d日";

        protected override void OnLoad(EventArgs e)
        {

            base.OnLoad(e);
            this.pageinfo.OnLoadEvents += "orderforminfo();";
            pageinfo.PageTitle = "查看我的某次竞价情况";
            if (pageinfo.IsPost == false)
            {
                if (XYRequest.GetQueryString("ktid") != "")
                {
                    BindData();
                }
            }
            else
            {
                if (XYRequest.GetQueryString("ktid") != "")
                {
                    BindData();
                }
                if (XYRequest.GetFormString("add") == "点此加价")
                {
                    UsercontestTimes usertime = new UsercontestTimes();
                    UsercontestTimesInfo usertimeinfo = new UsercontestTimesInfo();

                    usertimeinfo.KT_ID = Convert.ToInt64(XYRequest.GetQueryString("ktid").ToString());
                    // Text that is not a number parses to 0, which the check below refuses.
                    decimal addmoney;
                    // Text that is not a number parses to 0, which the check below refuses.
                    decimal.TryParse(XYRequest.GetFormString("addmoney"), out addmoney);
                    // The stored bid is the new total, not the raise. For example, with endprice
                    // 100 and a raise of 20, UT_Money is 120.
                    usertimeinfo.UT_Money = addmoney + endprice;
                    usertimeinfo.U_ID = userinfo.userid;

                    // A raise must be positive, at least addmin, and no more than addmax unless
                    // addmax is 0 or less. For example, with addmin 5 and addmax 50, a raise of 3
                    // is refused, 20 is accepted and 60 is refused; with addmax 0, 60 is accepted.
                    // A refused raise skips Insert and takes the failure branch through the value
                    // -2.
                    bool validadd = addmoney > 0 && addmoney >= addmin && (addmax <= 0 || addmoney <= addmax);
                    int rt = validadd ? usertime.Insert(usertimeinfo) : -2;
                    // Insert's result decides the message: 0 or more is success, -1 means the
                    // balance is too low, and anything else, including the local -2, is failure.
                    if (rt >= 0)
                    {
                        GotoMsgBoxPage("<script language=\"javascript\">window.opener.document.forms[0].keywordtimesinfoaddclick.value=\"addclick\";window.opener.document.forms[0].submit()</script>参与竞价成功！", config.WebURL + "user/keywordjoinnow." + config.Suffix);
                    }
                    else if (rt == -1)
                    {
                        string surl = "";
                        // With online payment enabled, the member is sent to the recharge page;
                        // otherwise they go to the payment-method page.
                        if (pageinfo.IsOnlinePayment)
                        {
                            surl = config.WebURL + "user/accountrecharge." + config.Suffix;
                        }
                        else
                        {
                            surl = config.WebURL + "user/paymathod." + config.Suffix;
                        }
                        GotoMsgBoxPage("<script language=\"javascript\">window.opener.document.forms[0].keywordtimesinfoaddclick.value=\"addclick\";window.opener.document.forms[0].submit()</script>您的帐户余额不足,请您充值后在继续竞价！", surl);
                    }
                    else
                    {
                        GotoMsgBoxPage("<script language=\"javascript\">window.opener.document.forms[0].keywordtimesinfoaddclick.value=\"addclick\";window.opener.document.forms[0].submit()</script>参与竞价失败,您的帐户金额不会受到任何损失！", config.WebURL + "user/keywordinfo." + config.Suffix);
                    }
                }
                if (XYRequest.GetFormString("fiexd") == "一口价")
                {
                    UsercontestTimes usertime = new UsercontestTimes();
                    UsercontestTimesInfo usertimeinfo = new UsercontestTimesInfo();
                    
                    usertimeinfo.KT_ID = Convert.ToInt64(XYRequest.GetQueryString("ktid").ToString());
                    usertimeinfo.UT_Money = fixedprice;
                    usertimeinfo.U_ID = userinfo.userid;

                    // A batch without a fixed price leaves fixedprice at 0, so no bid is stored
                    // and the failure branch runs.
                    int rt = fixedprice > 0 ? usertime.Insert(usertimeinfo) : -2;
                    if (rt >= 0)
                    {
                        KeywordTimes keywordtimes = new KeywordTimes();
                        DRALEVIA.Business.UserInfo userinf = new DRALEVIA.Business.UserInfo();
                        String uis = "";
                        Int64 ktid = Convert.ToInt64(XYRequest.GetQueryString("ktid").ToString());
                        string kname = "";
                        DRALEVIA.Model.KeywordTimesInfo kttime = keywordtimes.GetItem(ktid);
                        if (kttime != null)
                        {
                            // The batch title is used only in the email text below and stays empty
                            // if the batch is not found.
                            kname = kttime.KT_Title.ToString();
                        }
                        string bidmail="";
                        // Ends the batch and fills uis. The loop below reads uis as '|'-separated
                        // entries of the form "userid$status", where status "-1" gets the
                        // low-balance mail and "0" gets the success mail.
                        int re=keywordtimes.SetKeywordTimesEnd(ktid,ref uis);
                        // Mails are sent only when the site enables bid emails. Other status
                        // values are passed over without a mail.
                        if (webInfo.IsBidEmail == true)
                        {
                            String[] uids = uis.Split('|');
                            foreach (string id in uids)
                            {
                                String[] stemp = id.Split('$');
                                if (stemp[1] == "-1")//余额不足
                                {
                                    long uid = Convert.ToInt64(stemp[0].ToString());
                                    DRALEVIA.Model.UserInfo usert = userinf.GetItem(uid);
                                    if (usert != null)
                                    {
                                        string email = usert.UI_Email;
                                        string subject = "关键词竞价状态报告";
                                        string mybody = "尊敬的会员(" + usert.UI_Name + "),您好.您所参与的批次为" + kname + "关键字竞价,因您的帐户余额不足,没有成功.请尽快对账户充值.欢迎下次竞价。";
                                        // A failed send only sets bidmail, which is appended to
                                        // whichever message follows; the bid result is not
                                        // changed.
                                        bool istrue = Business.Utils.SendMail(email, subject, mybody);
                                        if (istrue == false)
                                            bidmail = "发送邮件失败！";
                                    }
                                }
                                else if (stemp[1] == "0")
                                {
                                    long uid = Convert.ToInt64(stemp[0].ToString());
                                    DRALEVIA.Model.UserInfo usert = userinf.GetItem(uid);
                                    if (usert != null)
                                    {
                                        string email = usert.UI_Email;
                                        string subject = "关键词竞价状态报告";
                                        string mybody = "尊敬的会员(" + usert.UI_Name + "),您好.恭喜您:您所参与的批次为" + kname + "关键字竞价竞价成功.我们将为您提供优质的排名服务,欢迎您下次继续竞价。";
                                        bool istrue = Business.Utils.SendMail(email, subject, mybody);
                                        if (istrue == false)
                                            bidmail = "发送邮件失败！";
                                    }
                                }
                            }
                        }                       
                        // Whether the batch ended successfully, not the mail outcome, chooses
                        // between the success page and the batch page.
                        if (re >= 0)
                        {
                            GotoMsgBoxPage("<script language=\"javascript\">window.opener.document.forms[0].keywordtimesinfofiexdclick.value=\"fiexdclick\";window.opener.document.forms[0].submit()</script>一口价竞价成功！" + bidmail, config.WebURL + "user/keywordjoinnow." + config.Suffix);
                        }
                        else
                            GotoMsgBoxPage("<script language=\"javascript\">window.opener.document.forms[0].keywordtimesinfofiexdclick.value=\"fiexdclick\";window.opener.document.forms[0].submit()</script>参与竞价失败,您的帐户金额不会受到任何损失！" + bidmail, config.WebURL + "user/keywordinfo." + config.Suffix + "?ktid=" + XYRequest.GetQueryString("ktid"));
                    }
                    else if (rt == -1)
                    {
                        string surl = "";
                        if (pageinfo.IsOnlinePayment)
                        {
                            surl = config.WebURL + "user/accountrecharge." + config.Suffix;
                        }
                        else
                        {
                            surl = config.WebURL + "user/paymathod." + config.Suffix;
                        }
                        GotoMsgBoxPage("<script language=\"javascript\">window.opener.document.forms[0].keywordtimesinfofiexdclick.value=\"fiexdclick\";window.opener.document.forms[0].submit()</script>您的帐户余额不足,请您充值后在继续竞价！", surl);
                    }
                    else
                    {
                        GotoMsgBoxPage("<script language=\"javascript\">window.opener.document.forms[0].keywordtimesinfofiexdclick.value=\"fiexdclick\";window.opener.document.forms[0].submit()</script>参与竞价失败,您的帐户金额不会受到任何损失！", config.WebURL + "user/keywordinfo." + config.Suffix + "?ktid=" + XYRequest.GetQueryString("ktid"));
                    }
                }
  
                
            }
        }

        public void BindData()
        {
            bool mtype = webInfo.BidMoneyType;
            // Prices are shown in the site's own currency name when BidMoneyType is false, and in
            // yuan when it is true.
            if (mtype == false)
            {
                this.moneytype = webInfo.WebMoneyName;
            }
            else
            {
                this.moneytype = "元";
            }
            KeywordTimes keywordtimes = new KeywordTimes();
            UsercontestTimes usertime = new UsercontestTimes();
            long ktidValue;
            // A ktid that is not a number becomes 0, so the query below always gets a numeric id.
            long.TryParse(XYRequest.GetQueryString("ktid"), out ktidValue);
            string strWhere = " where KT_ID = " + ktidValue;
            string orderBy = " order by KT_ID desc ";
            DataTable keword = keywordtimes.GetDataTable(strWhere, orderBy);
            if (keword.Rows.Count > 0)
            {
                this.keyword = keword.Rows[0]["KI_Name"].ToString();
                this.endtime = Convert.ToDateTime(keword.Rows[0]["KT_EndTime"]).ToString(FormatYMD);
                this.baseprice = Convert.ToInt32(keword.Rows[0]["KT_BasePrice"]);
                this.addmin = Convert.ToInt32(keword.Rows[0]["KT_AddMin"]);
                this.addmax = Convert.ToInt32(keword.Rows[0]["KT_AddMax"]);
                // An empty fixed price becomes 0, which turns the fixed-price purchase off.
                if (keword.Rows[0]["KT_FixedPrice"].ToString() != "")
                {
                    this.fixedprice = Convert.ToInt32(keword.Rows[0]["KT_FixedPrice"]);
                }
                else
                {
                    this.fixedprice = 0;
                }
                // When the end flag is empty, isend and endprice keep their defaults of true and
                // 0.
                if (keword.Rows[0]["KT_EndSign"].ToString() != "")
                {
                    if (Convert.ToBoolean(keword.Rows[0]["KT_EndSign"]) == true)
                    {
                        this.isend = true;
                        this.endprice = Convert.ToInt32(keword.Rows[0]["KT_EndPrice"]);
                    }
                    else
                    {
                        this.isend = false;
                        string strwhere = " where KT_ID =" + ktidValue;
                        string suserti = "order by UT_Money desc";
                        // Takes the single highest bid in this batch. With no bids, the base price
                        // is used, so a base of 100 and a first raise of 20 give a first bid of
                        // 120.
                        DataTable userpric = usertime.GetTopDataTable(strwhere, suserti, " UT_Money", 1);
                        if (userpric.Rows.Count > 0)
                        {
                            this.endprice = Convert.ToInt32(userpric.Rows[0]["UT_Money"]);
                        }
                        else
                        {
                            this.endprice = baseprice;
                        }
                    }
                }
            }
            if (XYRequest.GetQueryString("pageindex").ToString() != "")
                pageinfo.PageIndex = Convert.ToInt32(XYRequest.GetQueryString("pageindex").ToString());
            else
                pageinfo.PageIndex = 1;
            // Five of the member's bids are listed per page.
            pageinfo.PageSize =5;
            string userWhere = " where KT_ID = '" + ktidValue + "' and U_ID = '" + userinfo.userid.ToString() + "'";
            // Counts this member's bid rows for this batch in the XYV_UserForContestTimes view.
            pageinfo.PageCount = Function.GetRows(" XYV_UserForContestTimes ", "UT_ID",userWhere);
            // This value, which defaults to 1, is the one used by SetPagination and GetPages.
            pageinfo.PageIndex = XYRequest.GetInt("pageindex", 1);
            this.SetPagination(pageinfo.PageIndex, "/user/keywordtimesinfo." + config.Suffix + "?ktid=" + XYRequest.GetQueryString("ktid"), pageinfo.PageCount, pageinfo.PageSize);
            // Fetches the current page of the member's bids, with the highest UT_Counts first.
            infolist = Function.GetPages(pageinfo.PageSize, pageinfo.PageIndex, userWhere, " order by UT_Counts desc ", " XYV_UserForContestTimes ", " U_Name,U_HtmlPage,UT_Money,UT_Time,UT_Counts", " UT_ID");
        }

    }
}
