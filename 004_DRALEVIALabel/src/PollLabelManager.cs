/*
 * Renders a poll as an HTML form. GetInstance looks the poll up by label name and keeps it,
 * possibly null, in the read-only field. CreateHTML then returns an empty string when there is no
 * poll. Otherwise it builds a form that posts to the site's poll page, with one input per option
 * loaded at render time.
 */
using System.Collections.Generic;
using System.Text;
using System.Web;
using DRALEVIA.Business;
using DRALEVIA.Configuration;
using DRALEVIA.Model;

namespace DRALEVIA.Label
{
    /// <summary>
    /// 投票标签：按标签名取投票，生成提交到 poll 页的投票表单
    /// </summary>
    public class PollLabelManager
    {
        private readonly PollInfo poll;

        private PollLabelManager(PollInfo poll)
        {
            this.poll = poll;
        }

        /// <summary>
        /// 标签名对应的投票标签
        /// </summary>
        public static PollLabelManager GetInstance(string labelName)
        {
            // An instance is created even when GetItem finds no poll; CreateHTML handles the null.
            return new PollLabelManager(new DRALEVIA.Business.Poll().GetItem(labelName));
        }

        /// <summary>
        /// 投票表单的HTML：每个选项一个单选框（可多选时为复选框），名为 poll_sel_投票编号，值为选项编号；
        /// 标签名没有对应的投票时为空串
        /// </summary>
        public string CreateHTML()
        {
            if (poll == null)
                return "";
            // Both the form action and the results link use this address, which is
            // attribute-encoded wherever it is written.
            string url = WebInfo.Instance.WebDomain + "poll." + WebInfo.Instance.WebSuffix + "?pollid=" + poll.PollId;
            string type = poll.IsMultiple ? "checkbox" : "radio";
            StringBuilder sb = new StringBuilder();
            sb.Append("<form class=\"poll\" method=\"post\" action=\"").Append(HttpUtility.HtmlAttributeEncode(url)).Append("\">");
            sb.Append("<input type=\"hidden\" name=\"pollid\" value=\"").Append(poll.PollId).Append("\" />");
            sb.Append("<h3>").Append(HttpUtility.HtmlEncode(poll.Title)).Append("</h3><ul>");
            List<PollOptionInfo> options = new PollOption().GetItems(poll.PollId);
            // All inputs share the name poll_sel_ plus the poll id, so radio buttons allow one
            // choice while checkboxes submit several values under that one name.
            foreach (PollOptionInfo option in options)
            {
                sb.Append("<li><label><input type=\"").Append(type).Append("\" name=\"poll_sel_").Append(poll.PollId)
                    .Append("\" value=\"").Append(option.OptionId).Append("\" />")
                    .Append(HttpUtility.HtmlEncode(option.Option)).Append("</label></li>");
            }
            sb.Append("</ul><input type=\"submit\" value=\"投票\" /> <a href=\"").Append(HttpUtility.HtmlAttributeEncode(url))
                .Append("\">查看结果</a></form>");
            return sb.ToString();
        }
    }
}
