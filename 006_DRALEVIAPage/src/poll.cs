/*
 * Takes votes on a poll and shows its results. On a POST the submitted option ids are each
 * counted, with a cookie per poll blocking repeat votes from the same browser. Then, on every
 * request, the poll's label HTML and a table of option counts and percentages are built for the
 * page template. Both steps read the poll id from the "pollid" request value. Voting runs first,
 * so the results already include the new votes.
 */
namespace DRALEVIA.Page
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Web;
    using DRALEVIA.Business;
    using DRALEVIA.Core;
    using DRALEVIA.Label;
    using DRALEVIA.Model;
    using DRALEVIA.Template;

    public class poll : ForeBasePage
    {
        /// <summary>
        /// HTML produced by the poll's label; stays empty when the poll id is missing, zero or
        /// unknown.
        /// </summary>
        protected string pollbody = "";
        /// <summary>
        /// One row per option holding its text, vote count and whole-number percent; it gets no
        /// columns unless a poll is found.
        /// </summary>
        protected DataTable polldata = new DataTable();

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (XYRequest.IsPost())
            {
                this.GetData();
            }
            this.InitPollResult();
        }

        private void InitPollResult()
        {
            int id = XYRequest.GetInt("pollid", 0);
            if (id > 0)
            {
                PollInfo item = new Business.Poll().GetItem(id);
                if (item != null)
                {
                    this.pollbody = PollLabelManager.GetInstance(item.LabelName).CreateHTML();
                    this.polldata.Columns.Add(new DataColumn("option"));
                    this.polldata.Columns.Add(new DataColumn("total"));
                    this.polldata.Columns.Add(new DataColumn("percent"));
                    List<PollOptionInfo> options = new PollOption().GetItems(id);
                    // Total votes over all options, used as the divisor for every percent.
                    int sum = 0;
                    foreach (PollOptionInfo option in options)
                    {
                        sum += option.Total;
                    }
                    foreach (PollOptionInfo option in options)
                    {
                        DataRow row = this.polldata.NewRow();
                        row["option"] = option.Option;
                        row["total"] = option.Total;
                        // With no votes at all, each percent is 0 instead of dividing by zero.
                        if (sum != 0)
                        {
                            // Integer division truncates: totals 1, 1 and 1 give a sum of 3 and 33
                            // for each option, so the percents can add up to less than 100.
                            row["percent"] = option.Total * 100 / sum;
                        }
                        else
                        {
                            row["percent"] = 0;
                        }
                        this.polldata.Rows.Add(row);
                    }
                }
            }
        }

        private void GetData()
        {
            int pollId = XYRequest.GetInt("pollid", 0);
            if (pollId > 0)
            {
                // Both the cookie name and its expected value carry the poll id, so a vote in one
                // poll doesn't block voting in another.
                string cookieName = "___poll_result_ok_" + pollId;
                string cookie = DRALEVIA.Core.Utils.GetCookie(cookieName);
                if (!string.IsNullOrEmpty(cookie) && cookie.Equals("____ok____" + pollId))
                {
                    base.GotoMsgBoxPage("您已经投过票了！", 5, this.webInfo.WebDomain + "poll." + this.webInfo.WebSuffix + "?pollid=" + pollId);
                }
                else
                {
                    // The cookie is written before any vote is counted.
                    DRALEVIA.Core.Utils.WriteCookie(cookieName, "____ok____" + pollId);
                    // The form field holds a comma-separated list of option ids, such as "4,7" for
                    // a multi-choice poll; entries that give an id of zero or less are skipped.
                    foreach (string optionText in XYRequest.GetFormString("poll_sel_" + pollId).Split(new char[] { ',' }))
                    {
                        int id = MyConvert.GetInt32(optionText);
                        if (id > 0)
                        {
                            new PollOption().Poll(id);
                        }
                    }
                }
            }
        }
    }
}
